/*
 * Hosts the legion war screen under an "Offset" child and shows it only while the view state is
 * WAR_LEGION. The war prefab is instantiated on the first open, attached under Offset and
 * activated one frame later. Later toggles only activate or deactivate Offset. The static Instance
 * points at the controller that last ran Awake and is cleared on destroy along with the war
 * object.
 */
using UnityEngine;
using System.Collections;

public class LegionWarBorderCtrl : MonoBehaviour
{
    public static int sLastSelectedAreaIndex = -1;
    #region unity standard function
    private static LegionWarBorderCtrl sInstance;
    public static LegionWarBorderCtrl Instance { get { return sInstance; } }
    #endregion
    
    #region member
    GameObject mLegionWarGo;
    GameObject mOffsetGO;
    #endregion
    
    public void OnUpdateView( int view ){
        OpenOrCloseLegionWar ( view == (int)GameState.WAR_LEGION );
    }
    
    void Awake(){
        mOffsetGO = GameObjectEM.ExFindChild(gameObject, "Offset");
        // The controller that runs Awake last owns the static instance.
        sInstance =  this;
    }
    
    void OnDestroy(){
        DestroyLegionWar ();
        sInstance = null;
    }
    
    void OpenOrCloseLegionWar( bool val ){
        if (val) {
            CreateLegionWarIfNeed ();
        }
        if (mOffsetGO != null) {
            mOffsetGO.SetActive(val);
        }
    }
    
    void CreateLegionWarIfNeed(){
        if (mLegionWarGo != null) {
            return;
        }
        
        GameObject prefab = PrefabPool.instance.GetPrefabByKeyName ("Prefabs/LegionWar/LegionWar");
        
        if (prefab == null) {
            return;
        }
        // Without Offset no instance is made, and the delayed activation then finds nothing.
        if (mOffsetGO != null) {
            mLegionWarGo = Instantiate (prefab) as GameObject;
            GameObjectEM.ExAttachChild(mOffsetGO, mLegionWarGo, true);
            
            GameUtil.RefreshShader(mLegionWarGo);
        }
        
        StartCoroutine (DelayActive());
    }
    
    IEnumerator DelayActive(){
        // Waits one frame before activating the new instance.
        yield return null;
        if (mLegionWarGo != null) {
            mLegionWarGo.SetActive(true);
        }
    }
    
    void DestroyLegionWar(){
        // Hides Offset before the war object is destroyed.
        OpenOrCloseLegionWar (false);
        if (mLegionWarGo != null) {
            Destroy (mLegionWarGo);
            mLegionWarGo = null;
        }
    }
}
