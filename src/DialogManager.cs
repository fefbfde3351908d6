/*
 * Groups alert dialogs in lists under an integer key, such as the AlertType cast to int that
 * ShowedDialog.Close passes back when it unregisters. Each key holds only a few dialogs, and
 * RefreshPosition shifts the dialogs under one key by a shared offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManager{
	protected Dictionary<int,BetterList<ShowedDialog>> mDictionaryAlert = new Dictionary<int,BetterList<ShowedDialog>>();

	public static DialogManager instance {
		get{ return NSingleton.GetScriptSingleton<DialogManager>(true); }
	}

	public DialogManager(){}

	public void AddAlert(int key,ShowedDialog dialog)
	{
		BetterList<ShowedDialog> list = null;
		if(mDictionaryAlert.TryGetValue(key,out list))
		{
			//Make sure that the amount of dialog not too much
			if(list.size >= 3)
			{
				ShowedDialog sDialog = list[0];
				sDialog.Close();
			}
			list.Add(dialog);
			mDictionaryAlert[key] = list;
		}
		else
		{
			list = new BetterList<ShowedDialog>();
			list.Add(dialog);
			mDictionaryAlert.Add(key,list);
		}
	}

	public void RemoveAlert(int key,ShowedDialog dialog)
	{
		BetterList<ShowedDialog> list = null;
		if(mDictionaryAlert.TryGetValue(key,out list))
		{
			if(list.Contains(dialog))
				list.Remove(dialog);
		}
	}

	public void RefreshPosition(int key,Vector3 postion,bool Check=true)
	{
		ShowedDialog dialog=null;
		BetterList<ShowedDialog> list = null;
		if(mDictionaryAlert.TryGetValue(key,out list))
		{
			bool  bInvalid=false;
			int size = list.size;
			// With Check, the group moves only if at least one dialog has never been moved
			// (UpdateTime 0); e.g. dialogs with UpdateTime 1 and 0 both get the offset, while
			// dialogs with 1 and 2 stay put.
			if(Check)
			{
				for(int i=0;i<size;i++)
				{
					dialog = list[i];
					if(dialog.UpdateTime==0)
					{
						bInvalid=true;
						break;
					}
				}
				if(bInvalid)
				{
					for(int i=0;i<size;i++)
					{
						dialog = list[i];
						dialog.PositionAdd(postion);
					}
				}

			}
			else
			{
				// Without Check every dialog gets the offset, though PositionAdd still ignores a
				// dialog already moved three times.
				for(int i=0;i<size;i++)
				{
					dialog = list[i];
					dialog.PositionAdd(postion);
				}

			}
		}
	}
}
