/*
 * Looks up a MenuDataCenter under the object tagged "BaseMenuSetting", clearing it on disable and
 * repeating the search on re-enable.
 */
using UnityEngine;

public class MenuDataFinder : MonoBehaviour
{
    private MenuDataCenter dataCenter;

    public MenuDataCenter DataCenter
    {
        get
        {
            return dataCenter;
        }
    }

    private void OnDisable()
    {
        dataCenter = null;
    }

    private void OnEnable()
    {
        if (dataCenter == null)
        {
            // Unity runs Awake before the first OnEnable, so this repeats the lookup only after a
            // disable.
            Awake();
        }
    }

    private void Awake()
    {
        GameObject dataCenterGO = GameObject.FindGameObjectWithTag("BaseMenuSetting");
        if (dataCenterGO != null)
        {
            dataCenter = dataCenterGO.GetComponentInChildren<MenuDataCenter>();
            dataCenterGO = null;
        }
        if (dataCenter == null)
        {
            // Reached when no tagged object exists or it holds no MenuDataCenter.
            Debug.LogWarning("dataCenter == null in " + gameObject.name);
        }
    }
}
