/*
 * Instantiates the prefab at templatePath from Resources the first time tryLoad or Instance is
 * read, places it beside widgetPoint, and keeps its first component implementing
 * IDynamicLoadMessage. isCreated turns true at instantiation, but isLoaded turns true only when
 * that component calls startMessageCallback.
 */
using System;
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;

public class DynamicLoaderWidget : MonoBehaviour
{
    public Transform widgetPoint;
    public string templatePath;
    public Action<Component> onCreatedCallback;
    public Action onLoadedCallback;

    /// <summary>
    /// 实例化的组件
    /// </summary>
    Component instance;

    /// <summary>
    /// 是否已经Load过
    /// </summary>
    public bool isLoaded;

    /// <summary>
    /// 实例化后的名字
    /// </summary>
    public string instantiateName;

    /// <summary>
    /// 是否已经被创建
    /// </summary>
    public bool isCreated{ get { return instance != null; } }

    /// <summary>
    /// 实例
    /// </summary>
    public Component Instance
    {
        get
        {
            return tryLoad();
        }
    }

    #region public methods

    /// <summary>
    /// 尝试加载(如果没加载过则加载)
    /// </summary>
    public Component tryLoad()
    {
        if (instance == null)
        {
            var orgin = Resources.Load(templatePath) as GameObject;
            var ins = Instantiate(orgin) as GameObject;

            ins.name = instantiateName;

            // The instance becomes a child of widgetPoint's parent, then takes widgetPoint's local
            // values through SetLocalPSR.
            ins.transform.Set(widgetPoint);
            ins.SetActive(true);

            var coms = ins.GetComponents<Component>();
            // Only the first matching component is kept and hooked up.
            instance = coms.FirstOrDefault(m => m is IDynamicLoadMessage);

            (instance as IDynamicLoadMessage).startMessageCallback = startMessageCallback;

            if (onCreatedCallback != null)
                onCreatedCallback(instance);
        }

        return instance;
    }

    public void startMessageCallback()
    {
        if (onLoadedCallback != null)
            onLoadedCallback();

        // Set after onLoadedCallback runs, so on the first call it still reads false inside that
        // callback.
        isLoaded = true;
    }

    #endregion
}
