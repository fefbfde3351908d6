/*
 * Hands out inspector-assigned textures and objects and fills three NGUI labels for a tank name, a
 * description and content text.
 */
using UnityEngine;


public class SceneTexture : MonoBehaviour
{
	[SerializeField]
	private Texture[] texture;
    [SerializeField]
    private GameObject[] LoadObject;
    [SerializeField]
    UILabel TankName;
    [SerializeField]
    UILabel TankDesc;
    [SerializeField]
    UILabel LoadContent;
    
    public Texture RandomTexture()
    {
        if (texture != null && texture.Length > 0)
        {
            // Integer Random.Range excludes the upper bound, so the index stays within 0 to
            // Length-1.
            return texture[Random.Range(0, texture.Length)];
        }

        return null;

    }

    public GameObject GetLoadObject(int index)
    {
        int nSize = LoadObject.Length;
        // With three objects, 7 becomes 2 and -1 becomes 0; every object is hidden, and the chosen
        // one comes back still inactive.
        index = Mathf.Clamp(index, 0, nSize - 1);

        for (int i = 0; i < nSize; ++i)
        {
            NGUITools.SetActive(LoadObject[i], false);
        }

        return LoadObject[index];
    }

    public int LoadSceneSize { get { return LoadObject.Length; } }


    public void SetTankContent(string sName, string desc)
    {
        // The labels change only while the first load object is active.
        if (NGUITools.GetActive(LoadObject[0]))
        {
            TankName.text = sName;
            TankDesc.text = desc;
        }
    }

    public void SetLoadContent(string content)
    {
        LoadContent.text = content;
    }
}
