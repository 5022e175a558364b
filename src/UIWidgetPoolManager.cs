/*
 * Hands pages the widgets they list (stage cells, save slots), made from their prefabs under the
 * given parent, and takes all of a page's widgets away when the page closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetPoolManager : Singletone<UIWidgetPoolManager>
{
    private Dictionary<PageViewBase, List<GameObject>> WidgetDic = new Dictionary<PageViewBase, List<GameObject>>();

    public GameObject GetWidget(PageViewBase page, string widgetName, Transform parent)
    {
        GameObject widget = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(widgetName)) as GameObject;
        widget.name = widgetName;
        widget.transform.SetParent(parent, false);
        if (!WidgetDic.ContainsKey(page))
        {
            WidgetDic.Add(page, new List<GameObject>());
        }
        WidgetDic[page].Add(widget);
        return widget;
    }

    public void ReleaseWidget(PageViewBase page)
    {
        List<GameObject> widgets;
        if (WidgetDic.TryGetValue(page, out widgets))
        {
            WidgetDic.Remove(page);
            foreach (GameObject widget in widgets)
            {
                Object.Destroy(widget);
            }
        }
    }
}
