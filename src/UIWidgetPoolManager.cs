/*
 * Hands pages the widgets they list (stage cells, save slots), made from their prefabs under the
 * given parent, keeps them in the page's widgetControlList, and takes all of a page's widgets away
 * when the page closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetPoolManager : Singletone<UIWidgetPoolManager>
{
    public GameObject GetWidget(PageViewBase page, string widgetName, Transform parent)
    {
        GameObject widget = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(widgetName)) as GameObject;
        widget.name = widgetName;
        widget.transform.SetParent(parent, false);
        page.widgetControlList.Add(widget);
        return widget;
    }

    public void ReleaseWidget(PageViewBase page)
    {
        foreach (GameObject widget in page.widgetControlList)
        {
            Object.Destroy(widget);
        }
        page.widgetControlList.Clear();
    }
}
