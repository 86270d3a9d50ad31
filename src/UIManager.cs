/*
 * Shows one model under hitPos by name. It reuses a matching child when one exists, and otherwise
 * instantiates the matching prefab from modelList there. The shown object is tracked in targetObj
 * and given an AnimationManager, and the previous target's AnimationManager is destroyed first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public List<GameObject> modelList = new List<GameObject>();
    public Button content;

    public GameObject hitPos;
    private GameObject targetObj;

    public FuManager fuManager;

    private void Awake()
    {

    }

    private void ChangeModel(string objName)
    {
        if(targetObj != null)
        {
            Destroy(targetObj.GetComponent<AnimationManager>());
        }

        // Every child is hidden first, so at most the matched one ends up active.
        for (int i = 0; i < hitPos.transform.childCount; i++)
        {
            hitPos.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < hitPos.transform.childCount; i++)
        {
            // The first child whose name matches wins, and lookup stops there.
            if (objName == hitPos.transform.GetChild(i).name)
            {
                hitPos.transform.GetChild(i).gameObject.SetActive(true);
                targetObj = hitPos.transform.GetChild(i).gameObject;
                if (targetObj.GetComponent<AnimationManager>() == null)
                {
                    targetObj.AddComponent<AnimationManager>();
                }
                return;
            }
        }


        // If nothing matches in either place, all children stay hidden and targetObj still refers
        // to the previous object.
        for (int i = 0; i < modelList.Count; i++)
        {
            if (objName == modelList[i].name)
            {
                GameObject obj = Instantiate(modelList[i].gameObject, hitPos.transform);
                targetObj = obj;

                // Renaming drops the "(Clone)" suffix, so later calls find this child by name
                // instead of instantiating the prefab again.
                obj.name = modelList[i].gameObject.name;
                obj.AddComponent<AnimationManager>();
                
                return;
            }
        }
    }

}
