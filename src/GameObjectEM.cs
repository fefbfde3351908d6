using Msg = ProtoBuf.Net.Msg;
using System;
using ProtoBuf;
using TableTool;
/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */
using UnityEngine;

/// <summary>
/// Extension helpers for GameObject. Many of them look children up by a slash-separated path
/// through ExFindChild.
/// </summary>
public static class GameObjectEM
{
    public static GameObject ExGetParent(this GameObject go)
    {
        // Throws when the object has no parent.
        return go.transform.parent.gameObject;
    }

    /// <summary>
    /// Attaches the child.
    /// </summary>
    /// <param name="resetLocalTransform">If set to <c>true</c>, the child's localPosition will be reset to (0,0,0),local eulerAngles reset to (0,0,0), localScale reset to (1,1,1)
    /// </param>
	public static void ExAttachChild(this GameObject go, GameObject child, bool resetLocalTransform = true)
    {
		if (go == null) {
			return;
		}
		
		if (child == null || child.transform == null) {
			return;
		}

		child.transform.parent = go.transform;
		if (resetLocalTransform) {
			child.transform.ExResetLocal ();
		}
	}

    /// <summary>
    /// Find the specified child GameObject, the parts of the child path are separated by "/"
    /// </summary>
	public static GameObject ExFindChild(this GameObject go, string childPath)
    {
		if (go == null || go.transform == null) {
			return null;
		}
		
		string shortPath = null;
		int slashPos = childPath.IndexOf("/");
		if (slashPos == -1) {
			shortPath = childPath;
		} else {
			shortPath = childPath.Substring(0, slashPos);
		}
		
		// FindChild matches one name; a slash left in the name would make it search a path, so the
		// path is split here instead.
		Transform childTrans = go.transform.FindChild(shortPath);
		if (childTrans == null) {
			return null;
		}
		
		if (slashPos == -1) {
			// end
			return childTrans.gameObject;
		} else {
			return ExFindChild(childTrans.gameObject, childPath.Substring(slashPos + 1));
		}
	}

    /// <summary>
    /// Destroies the children.
    /// </summary>
    /// <param name="go">Go.</param>
	public static void ExDestroyChildren(this GameObject go)
    {
		if (go.transform == null) {
			return;
		}
		
		// The children are copied into an array first, so the loop does not iterate the transform
		// while objects are being removed.
		GameObject[] objects = ExGetChildren(go);
		for (int i = 0, imax = objects.Length; i < imax; ++i)
        {
			GameObject.Destroy(objects[i]);
		}

	}

    /// <summary>
    /// Destroies the children immediate.
    /// </summary>
    /// <param name="go">Go.</param>
	public static void ExDestroyChildrenImmediate(this GameObject go)
    {
		GameObject[] objects = ExGetChildren(go);
		for (int i = 0, imax = objects.Length; i < imax; ++i)
        {
			GameObject.DestroyImmediate(objects[i]);
		}
	}

    /// <summary>
    /// Gets the children to array.
    /// </summary>
    /// <returns>The children.</returns>
    /// <param name="go">Go.</param>
	public static GameObject[] ExGetChildren(this GameObject go)
    {
		if (go.transform == null) {
			return null;
		}

		int imax = go.transform.childCount;
		GameObject[] objects = new GameObject[imax];
		
		for (int i = 0; i < imax; ++i)
        {
			objects[i] = go.transform.GetChild(i).gameObject;
		}
		
		return objects;
	}

    /// <summary>
    /// Detaches the children.
    /// </summary>
    /// <param name="go">Go.</param>
	public static void ExDetachChildren(this GameObject go)
    {
		if (go.transform == null) {
			return;
		}
		
		go.transform.DetachChildren();
	}

    /// <summary>
    /// Gets the component, the specifed component may not be null, otherwise return null
    /// </summary>
    /// <returns>The component.</returns>
    /// <param name="childPath">Child path.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ExGetComponent<T>(this GameObject go, string childPath) where T : Component
    {
		GameObject child = go.ExFindChild(childPath);
		return child != null ? child.GetComponent<T>() : null;
	}

    /// <summary>
    /// Gets the component in children, only use when you find single component
    /// </summary>
    /// <returns>The component in children.</returns>
    /// <param name="includeInactive">If set to <c>true</c> include inactive.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ExGetComponentInChildren<T>(this GameObject go, bool includeInactive) where T : Component
    {
        T[] ret = go.GetComponentsInChildren<T>(includeInactive);
        return ret.Length > 0 ? ret[0] : null;
    }


    /// <summary>
    /// In the editor, use DestroyImmediate
    /// </summary>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static void ExRemoveComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        UnityEngine.Object.Destroy(component);
    }

    /// <summary>
    /// Does nothing when the object has no such component.
    /// </summary>
    public static void ExEnableComponent<T>(this GameObject go, bool val) where T : MonoBehaviour
    {
        T component = go.GetComponent<T>();
        if (component != null)
        {
            component.enabled = val;
        }
    }

    /// <summary>
    /// By default this also reaches components on inactive children.
    /// </summary>
    public static void ExEnableComponentsInChildren<T>(this GameObject go, bool val, bool includeInactive = true) where T : MonoBehaviour
    {
        T[] arr = go.GetComponentsInChildren<T>(includeInactive);
        foreach (T t in arr)
        {
            t.enabled = val;
        }
    }

    /// <summary>
    /// Sets the text of UILabel on GameObject, return true if success otherwise false
    /// </summary>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static bool ExSetLableText<T>(this GameObject go, T val)
    {
        if (go == null || val == null)
        {
            return false;
        }
        UILabel lbl = go.GetComponent<UILabel>();
        if (lbl != null)
        {
            lbl.text = val.ToString();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the text of UILabel in child of the specified path GameObject, return true if success otherwise false
    /// </summary>
	public static bool ExSetLableText<T>(this GameObject go, string childPath, T val)
    {
        GameObject child = go.ExFindChild(childPath);
        return child != null && child.ExSetLableText(val);
    }

    /// <summary>
    /// Sets the text of UILabel in children of the specified GameObject, return true if success otherwise false
    /// </summary>
    public static bool ExSetLableTextInChildren<T>(this GameObject go, T val)
    {
        if (go == null || val == null)
        {
            return false;
        }
        UILabel lbl = go.ExGetComponentInChildren<UILabel>(true);
        if (lbl != null)
        {
            lbl.text = val.ToString();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the text of UILabel in child of the specified path in children GameObject, return true if success otherwise false
    /// </summary>
	public static bool ExSetLableTextInChildren<T>(this GameObject go, string childPath, T val)
    {
        GameObject child = go.ExFindChild(childPath);
        return child != null && child.ExSetLableTextInChildren(val);
    }

    /// <summary>
    /// Sets the name of UISprite on GameObject, return true if success otherwise false
    /// </summary>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
	public static bool ExSetSpriteName<T>(this GameObject go, T val)
    {
        if (go == null || val == null)
        {
            return false;
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = val.ToString();
            return true;
        }
        return false;
	}

    /// <summary>
    /// Sets the name of UISprite in child of the specified path GameObject, return true if success otherwise false
    /// </summary>
	public static bool ExSetSpriteName<T>(this GameObject go, string childPath, T val)
    {
        GameObject child = go.ExFindChild(childPath);
        return child != null && child.ExSetSpriteName(val);
	}

    /// <summary>
    /// Sets the depth of UISprite on GameObject, return true if success otherwise false
    /// </summary>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static bool ExSetSpriteDepth<T>(this GameObject go, T val)
    {
        if (go == null || val == null)
        {
            return false;
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.depth = Convert.ToInt32(val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the depth of UISprite in child of the specified path GameObject, return true if success otherwise false
    /// </summary>
	public static bool ExSetSpriteDepth<T>(this GameObject go, string childPath, T val)
    {
        GameObject child = go.ExFindChild(childPath);
        return child != null && child.ExSetSpriteDepth(val);
    }

    /// <summary>
    /// Sets the active of GameObject, if the GameObject is null, does nothing and won't throw exception
    /// </summary>
	public static void ExSafeSetActive(this GameObject go, bool val)
    {
		if (go == null) {
			return;
		}
		go.SetActive(val);
	}

    /// <summary>
    /// Sets the active of child of the specified path GameObject, if the child GameObject is null, write a log message in the console
    /// </summary>
	public static void ExSetActive(this GameObject go, string childPath, bool val)
    {
        GameObject child = go.ExFindChild(childPath);
        if (child != null)
        {
            child.SetActive(val);
        }
        else{
			Debug.Log("ExSetActive, cant find child: " + childPath);
		}
    }

    /// <summary>
    /// Sets the active of the children of the GameObject
    /// </summary>
	public static void ExSetChildrenActive(this GameObject go, bool val)
    {
		GameObject[] children = go.ExGetChildren();
		foreach (GameObject child in children)
        {
			child.SetActive(val);
		}
	}

    /// <summary>
    /// Sets the active of children nested child of the specified GameObject
    /// </summary>
	public static void ExSetChildrenActive(this GameObject go, string childPath, bool val)
    {
		if (go == null) {
			return;
		}
		GameObject child = go.ExFindChild(childPath);
		if (child != null) {
			child.ExSetChildrenActive(val);
		}
	}

    /// <summary>
    /// Returns the nested prefab object, building it first when it does not exist yet. Returns null
    /// when there is no NestPrefab.
    /// </summary>
    public static GameObject ExCreateNestPrefabGO(this GameObject go)
    {
        NestPrefab nestPrefab = go.GetComponent<NestPrefab>();
        if (nestPrefab == null)
        {
            return null;
        }

        if (nestPrefab.nestPrefabGO == null)
        {
            nestPrefab.CreateNestPrefabInAdvance();
        }

        return nestPrefab.nestPrefabGO;
    }

    /// <summary>
    /// Bounds are given relative to this object's own transform.
    /// </summary>
    public static Bounds ExGetLocalUIBounds(this GameObject go, bool considerInactive = true)
    {
        return NGUIMath.CalculateRelativeWidgetBounds(go.transform, considerInactive);
    }

    /// <summary>
    /// Recurses through the whole hierarchy, setting the flags on every object below it as well.
    /// </summary>
    public static void ExSetHideFlagsInChildren(this GameObject go, HideFlags val)
    {
        go.hideFlags = val;
        GameObject[] children = go.ExGetChildren();
        foreach (GameObject child in children)
        {
            child.ExSetHideFlagsInChildren(val);
        }
    }


    /// <summary>
    /// Gets the UIEventListner on GameObject, if the UIEventListner is null, new a UIEventListner
    /// </summary>
    /// <returns>The UIE vent listner.</returns>
    public static UIEventListener ExGetUIEventListner(this GameObject go)
    {
        return UIEventListener.Get(go);
    }

    /// <summary>
    /// Gets the UIEventListner on children GameObject, if the UIEventListner is null, new a UIEventListner
    /// </summary>
    /// <returns>The UIE vent listner.</returns>
    public static UIEventListener ExGetUIEventListner(this GameObject go, string childPath)
    {
        GameObject child = go.ExFindChild(childPath);
        if (child != null) {
			return child.ExGetUIEventListner();
		}
		return null;
	}

    /// <summary>
    /// Replaces the full colour, alpha included, of every sprite and texture below, inactive ones
    /// too.
    /// </summary>
    public static void ExApplyColor(this GameObject go, Color val)
    {
        UISprite[] sprites = go.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite sprite in sprites) {
			sprite.color = val;
		}

        UITexture[] textures = go.GetComponentsInChildren<UITexture>(true);
        foreach (UITexture texture in textures) {
			texture.color = val;
		}
	}

    /// <summary>
    /// Gray is shown as a black tint and cleared as a white one, so any tint set before is lost
    /// either way.
    /// </summary>
    public static void ExSetGray(this GameObject go, bool val)
    {
        if (val)
        {
            go.ExApplyGray();
        }
        else
        {
            go.ExClearGray();
        }
    }

    public static void ExSetGray(this GameObject go, string childPath, bool val)
    {
        GameObject child = go.ExFindChild(childPath);
        if (child != null)
        {
            child.ExSetGray(val);
        }
    }

    public static void ExApplyGray(this GameObject go)
    {
        if (go != null)
        {
            go.ExApplyColor(Color.black);
        }
    }

    public static void ExApplyGray(this GameObject go, string childPath)
    {
        GameObject child = go.ExFindChild(childPath);
        if (child != null)
        {
            child.ExApplyGray();
        }
    }

    public static void ExClearGray(this GameObject go)
    {
        if (go != null)
        {
            go.ExApplyColor(Color.white);
        }
    }
}
