/*
 * Creates, stacks, queues, hides and closes NGUIExtraWidget instances for a 2D and a 3D UI, each
 * with its own camera, root, layer, stack and queue. Every show or push path loads a template from
 * Resources through createWidget, which clones it under the camera's parent, sets its layer and
 * calls setup with the matching camera and root. uiCamera (or uiCamera3D) must therefore be
 * assigned before the first 2D (or 3D) call. Stacked widgets are told through pushing and popping,
 * with a flag and a delay, whether they are entering or leaving the top. Queued widgets run one
 * show action at a time, and destroyWidget starts the next one. updateI18nString translates marked
 * strings afterwards, using the font and material that initialize loaded.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using MoeOfLegends;

public sealed class NGUIExtraMan
{
    /// <summary>
    /// Signature of the static callbackAttributeE event; onCallbackWithAttribute relays the sender,
    /// event name and attribute through it.
    /// </summary>
    public delegate void CallbackAttributeCallback(NGUIExtraControl sender, string evt, NGUIExtraCallbackAttribute attr);

    /// <summary>
    /// Static, so one subscriber list is shared by every NGUIExtraMan instance and can be raised
    /// from onCallbackWithAttribute without an instance.
    /// </summary>
    public static event CallbackAttributeCallback callbackAttributeE;
    public event OnWidgetShow onWidgetShowE;
    /// <summary>
    /// Raised by destroyWidget before the widget closes, including the group replacements done
    /// inside createWidget.
    /// </summary>
    public event OnWidgetDestroy onWidgetDestroyE;

    private UICamera _uiCamera;
    public UICamera uiCamera {
        get { return _uiCamera; }
        // Assigning also looks up the UIRoot among the camera's parents, so uiRoot is only valid
        // after this setter ran with a non-null camera.
        set {
            _uiCamera = value;
            _uiRoot = NGUITools.FindInParents<UIRoot>(_uiCamera.gameObject);
        }
    }

    private UICamera _uiCamera3D;
    public UICamera uiCamera3D {
        get { return _uiCamera3D; }
        set {
            _uiCamera3D = value;
            // Null is accepted here: the camera is cleared but _uiRoot3D keeps whatever root it
            // had.
            if (_uiCamera3D != null) {
                _uiRoot3D = NGUITools.FindInParents<UIRoot>(_uiCamera3D.gameObject);
            }
        }
    }

    private UIRoot _uiRoot;
    public UIRoot uiRoot {
        get { return _uiRoot; }
    }

    private UIRoot _uiRoot3D;
    public UIRoot uiRoot3D {
        get { return _uiRoot3D; }
    }

    /// <summary>
    /// Layer that createWidget applies to every 2D widget's hierarchy; _uiLayer3D plays the same
    /// role for 3D widgets.
    /// </summary>
    private int _uiLayer = Util.NGUI_LAYER;
    public int uiLayer {
        get { return _uiLayer; }
        set { _uiLayer = value; }
    }

    private int _uiLayer3D = Util.NGUI2_LAYER;
    public int uiLayer3D {
        get { return _uiLayer3D; }
        set { _uiLayer3D = value; }
    }

    /// <summary>
    /// The top entry is the last widget pushed and the first one popWidget removes.
    /// </summary>
    private Stack<NGUIExtraWidget> widgetsStack = new Stack<NGUIExtraWidget>();
    private Stack<NGUIExtraWidget> widgetsStack3D = new Stack<NGUIExtraWidget>();
    private static Regex chgCharRegex = new Regex(@"\\(.)");
    private static Regex alterSpaceRegex = new Regex(@"@_");
    private static Regex alterReturnRegex = new Regex(@"@n");
    /// <summary>
    /// The head entry belongs to the widget currently shown from the queue; its action has already
    /// run, and destroyWidget dequeues it and runs the next head's action.
    /// </summary>
    private Queue<QueuedWidget> widgetQueue = new Queue<QueuedWidget>();
    private Queue<QueuedWidget> widgetQueue3D = new Queue<QueuedWidget>();
    /// <summary>
    /// Keyed by widget, so a widget can only be recorded once until it is restored.
    /// </summary>
    private Dictionary<NGUIExtraWidget, HiddenWidgetInfo> hiddenWidgets = new Dictionary<NGUIExtraWidget, HiddenWidgetInfo>();
    /// <summary>
    /// Show requests buffered in order by delayShowWidget until flushAllDelayWidgets runs them.
    /// </summary>
    private List<DelayShowWidgetInfo> delayShowWidgets = new List<DelayShowWidgetInfo>();

    /// <summary>
    /// Pairs the widget name that destroyWidget matches against with the action that shows that
    /// widget.
    /// </summary>
    private class QueuedWidget
    {
        public string objName;
        public Action queueAct;
        public QueuedWidget(string objName, Action queueAct)
        {
            this.objName = objName;
            this.queueAct = queueAct;
        }

    }

    /// <summary>
    /// origState is the active flag applied again on restore, which is not necessarily the state
    /// the object had when hidden.
    /// </summary>
    private class HiddenWidgetInfo 
    {
        public NGUIExtraWidget widget;
        public bool origState;

        public HiddenWidgetInfo(NGUIExtraWidget widget, bool origState) 
        {
            this.widget = widget;
            this.origState = origState;
        }

    }

    /// <summary>
    /// Arguments of one deferred showWidget call, plus the action run on the widget it returns.
    /// </summary>
    private class DelayShowWidgetInfo
    {
        public string resPath;
        public string widgetName;
        public string groupName;
        public int depthOffset;
        public System.Action<NGUIExtraWidget> initAct;

        public DelayShowWidgetInfo(string resPath, string widgetName, System.Action<NGUIExtraWidget> initAct, string groupName = null, int depthOffset = 0)
        {
            this.resPath = resPath;
            this.widgetName = widgetName;
            this.initAct = initAct;
            this.groupName = groupName;
            this.depthOffset = depthOffset;
        }

    }

    private NGUIExtraLimit _uiLimit;
    public NGUIExtraLimit uiLimit {
        get { return _uiLimit; } 
        set { _uiLimit = value; }
    }

    private NGUIExtraTooltip _uiTooltip;
    public NGUIExtraTooltip uiTooltip {
        get { return _uiTooltip; } 
        set { _uiTooltip = value; }
    }

    private NGUIExtraNotice _uiNotice;
    public NGUIExtraNotice uiNotice {
        get { return _uiNotice; } 
        set { _uiNotice = value; }
    }

    Font i18nFont;
    Material i18nMtrl;

    /// <summary>
    /// Loads the font and material named after lang from Resources/Fonts; either one stays null if
    /// missing, and updateI18nString then leaves labels' fonts or materials untouched.
    /// </summary>
    public void initialize(string lang) 
    {
        i18nFont = Resources.Load("Fonts/" + lang, typeof(Font)) as Font;
        i18nMtrl = Resources.Load("Fonts/" + lang, typeof(Material)) as Material;
    }

    /// <summary>
    /// Linear search by GameObject name over the 2D stack; pushWidget uses it when isUnique is set.
    /// </summary>
    public bool isWidgetInStack(string objName)
    {
        foreach (NGUIExtraWidget w in widgetsStack) {
            if (w.name == objName) {
                return true;
            }
        }

        return false;
    }

    public bool isWidget3DInStack(string objName)
    {
        foreach (NGUIExtraWidget w in widgetsStack3D) {
            if (w.name == objName) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Creates a 2D widget and pushes it: the previous top gets pushing(false, 0) and the new one
    /// pushing(true, shiftTime). With isUnique, null is returned and nothing changes if a widget of
    /// that name is already stacked. The new widget's z is the stack size before the push, so with
    /// two widgets stacked it sits at z = 2, while the first one pushed sits at 0. On load failure
    /// an error is logged and null is returned without touching the stack.
    /// </summary>
    public NGUIExtraWidget pushWidget(
        string resPath, 
        string objName, 
        float shiftTime = 0, 
        bool isUnique = false, 
        int depthOffset = 0)
    {
        if (isUnique && isWidgetInStack(objName)) {
            return null;
        }

        NGUIExtraWidget widget = createWidget(
            false, resPath, objName, null, uiCamera.transform.parent, depthOffset);
        if (widget != null) {
            if (widgetsStack.Count > 0) {
                widgetsStack.Peek().pushing(false, 0.0f);
                widget.pushing(true, shiftTime);
                widget.CachedTr.localPosition = new Vector3(0.0f, 0.0f, (float)widgetsStack.Count);
            } else {
                widget.pushing(true, shiftTime);
                widget.CachedTr.localPosition = Vector3.zero;
            }

            widgetsStack.Push(widget);
        } else {
            Debug.LogError(string.Format("Create widget \"{0}\" from \"{1}\" failed.", objName, resPath));
        }

        return widget;
    }

    /// <summary>
    /// Same as pushWidget, but for the 3D stack, camera and layer; uiCamera3D must be set.
    /// </summary>
    public NGUIExtraWidget pushWidget3D(
        string resPath, 
        string objName,
        float shiftTime = 0, 
        bool isUnique = false, 
        int depthOffset = 0)
    {
        if (isUnique && isWidget3DInStack(objName)) {
            return null;
        }

        NGUIExtraWidget widget = createWidget(
            true, resPath, objName, null, uiCamera3D.transform.parent, depthOffset);
        if (widget != null) {
            if (widgetsStack3D.Count > 0) {
                widgetsStack3D.Peek().pushing(false, 0.0f);
                widget.pushing(true, shiftTime);
                widget.CachedTr.localPosition = new Vector3(0.0f, 0.0f, (float)widgetsStack3D.Count);
            } else {
                widget.pushing(true, shiftTime);
                widget.CachedTr.localPosition = Vector3.zero;
            }

            widgetsStack3D.Push(widget);
        } else {
            Debug.LogError(string.Format("Create widget \"{0}\" from \"{1}\" failed.", objName, resPath));
        }

        return widget;
    }

    /// <summary>
    /// Closes the whole 2D stack at once; the count argument is ignored when isCloseAll is true.
    /// </summary>
    public void popAllWidgets()
    {
        popWidget(1, 0.0f, true);
    }

    public void popAllWidgets3D()
    {
        popWidget3D(1, 0.0f, true);
    }

    /// <summary>
    /// Pops count widgets from the 2D stack, or closes all of them immediately with isCloseAll.
    /// Each removed widget gets popping(false, 0), and the widget left on top gets popping(true,
    /// t). Here t starts at shiftTime and grows by the removed widget's getTotalDestroyTime plus
    /// shiftTime. Example: shiftTime 0.5 and destroy times of 1 give the first revealed widget t =
    /// 0.5 and the next t = 2.0. An empty stack only logs a warning.
    /// </summary>
    public void popWidget(int count = 1, float shiftTime = 0, bool isCloseAll = false)
    {
        if (widgetsStack.Count == 0) {
            Debug.LogWarning("Try to pop widget from empty widget stack.");
            return;
        }

        if (!isCloseAll) {
            // A zero, negative or too large count means the whole stack; with 3 stacked, count 0
            // or 5 both become 3.
            if (count <= 0 || count > widgetsStack.Count) {
                count = widgetsStack.Count;
            }

            if (count <= widgetsStack.Count) {
                float totalDestroyTime = shiftTime; 
                for (int i = 0; i < count; i++) {
                    NGUIExtraWidget destroyWidget = null;
                    if (widgetsStack.Count > 0) {
                        destroyWidget = widgetsStack.Peek();
                        destroyWidget.popping(false, 0.0f);
                        widgetsStack.Pop();
                    }

                    if (widgetsStack.Count > 0) {
                        widgetsStack.Peek().popping(true, totalDestroyTime);
                    }

                    if (destroyWidget != null) {
                        totalDestroyTime += destroyWidget.getTotalDestroyTime() + shiftTime;
                    }
                }
            }
        } 
        else
        {
            // Close-all path: each widget gets closing() with no popping call or delay, top first.
            while (widgetsStack.Count > 0)
            {
                widgetsStack.Peek().closing();
                widgetsStack.Pop();
            }
        }
    }

    /// <summary>
    /// 3D counterpart of popWidget, except the delay handed to the revealed widget starts at 0
    /// instead of shiftTime, so shiftTime 0.5 and destroy times of 1 give 0 and then 1.5.
    /// </summary>
    public void popWidget3D(int count = 1, float shiftTime = 0, bool isCloseAll = false)
    {
        if (widgetsStack3D.Count == 0) {
            Debug.LogWarning("Try to pop widget from empty widget 3D stack.");
            return;
        }

        if (!isCloseAll)
        {
            if (count <= 0 || count > widgetsStack3D.Count) {
                count = widgetsStack3D.Count;
            }

            if (count <= widgetsStack3D.Count) {
                float destroyTime = 0.0f; 
                for (int i = 0; i < count; i++) {
                    NGUIExtraWidget destroyWidget = null;
                    if (widgetsStack3D.Count > 0) {
                        destroyWidget = widgetsStack3D.Peek();
                        destroyWidget.popping(false, 0.0f);
                        widgetsStack3D.Pop();
                    }

                    if (widgetsStack3D.Count > 0) {
                        widgetsStack3D.Peek().popping(true, destroyTime);
                    }

                    if (destroyWidget != null) {
                        destroyTime += destroyWidget.getTotalDestroyTime() + shiftTime;
                    }
                }
            }
        }
        else
        {
            while (widgetsStack3D.Count > 0)
            {
                widgetsStack3D.Peek().closing();
                widgetsStack3D.Pop();
            }
        }
    }

    /// <summary>
    /// Creates a free-standing 2D widget outside the stack; with groupName, createWidget closes
    /// other widgets carrying the same tag.
    /// </summary>
    public NGUIExtraWidget showWidget(string resPath, string objName, string groupName = null, int depthOffset = 0)
    {
        NGUIExtraWidget widget = createWidget(
            false, resPath, objName, groupName, uiCamera.transform.parent, depthOffset);
        if (widget == null) { 
            Debug.LogError(string.Format("Create widget \"{0}\" from \"{1}\" failed.", objName, resPath));
        }


        // Fires with null when creation failed, so handlers must allow a null widget.
        if (onWidgetShowE != null) {
            onWidgetShowE(widget);
        }

        return widget;
    }

    /// <summary>
    /// When a loading panel exists, the show is routed through its uiLoading, which then takes over
    /// calling onResult. Otherwise the widget is shown immediately and handed, possibly null, to
    /// onResult.
    /// </summary>
    public void showWidgetWithLoading(string resPath, string objName, Action<NGUIExtraWidget> onResult = null, string groupName = null, int depthOffset = 0)
    {
        if (Util.gameMan.loadingPanel != null && Util.gameMan.loadingPanel) {
            Util.gameMan.loadingPanel.uiLoading.showWidget(resPath, objName, onResult, groupName, depthOffset);
        }
        else {
            if (onResult != null) {
                onResult(showWidget(resPath, objName, groupName, depthOffset));
            }
            else {
                showWidget(resPath, objName, groupName, depthOffset);
            }
        }
    }

    public NGUIExtraWidget showWidget3D(string resPath, string objName, string groupName = null, int depthOffset = 0)
    {
        NGUIExtraWidget widget = createWidget(
            true, resPath, objName, groupName, uiCamera3D.transform.parent, depthOffset);
        if (widget == null) { 
            Debug.LogError(string.Format("Create widget \"{0}\" from \"{1}\" failed.", objName, resPath));
        }


        if (onWidgetShowE != null) {
            onWidgetShowE(widget);
        }

        return widget;
    }

    /// <summary>
    /// Runs queueAct at once only when the queue is empty; otherwise it waits until destroyWidget
    /// closes the widget named by the entry ahead of it. The entry is enqueued even when run
    /// immediately, so it becomes the head that destroyWidget matches. Example: queueing A then B
    /// shows A, and B shows once the widget named A is destroyed.
    /// </summary>
    public void queueWidget(string objName, Action queueAct)
    {
        if (widgetQueue.Count == 0) { 
            queueAct();
        }

        widgetQueue.Enqueue(new QueuedWidget(objName, queueAct));
    }

    /// <summary>
    /// Same as queueWidget for the 3D queue, which destroyWidget advances by the same name
    /// matching.
    /// </summary>
    public void queueWidget3D(string objName, Action queueAct)
    {
        if (widgetQueue3D.Count == 0) { 
            queueAct();
        }

        widgetQueue3D.Enqueue(new QueuedWidget(objName, queueAct));
    }

    /// <summary>
    /// Fires onWidgetDestroyE, closes the widget, then advances each queue whose head has this
    /// name. The next entry's action runs, but that entry stays at the head until its own widget is
    /// destroyed. Both queues are checked, so one destroy can advance each if their heads share the
    /// name. A name queued behind the head advances nothing.
    /// </summary>
    public void destroyWidget(NGUIExtraWidget widget)
    {
        if (onWidgetDestroyE != null) {
            onWidgetDestroyE(widget);
        }

        widget.closing();

        if (widgetQueue.Count > 0) {
            QueuedWidget qw = widgetQueue.Peek();
            if (qw.objName == widget.name) {
                widgetQueue.Dequeue();
                if (widgetQueue.Count > 0) {
                    qw = widgetQueue.Peek();
                    qw.queueAct();
                }
            }
        }

        if (widgetQueue3D.Count > 0) {
            QueuedWidget qw = widgetQueue3D.Peek();
            if (qw.objName == widget.name) {
                widgetQueue3D.Dequeue();
                if (widgetQueue3D.Count > 0) {
                    qw = widgetQueue3D.Peek();
                    qw.queueAct();
                }
            }
        }
    }

    /// <summary>
    /// Finds the widget by scene path, so only an object directly under a top-level object named UI
    /// Root (2D) matches; nothing happens if none is found.
    /// </summary>
    public void destroyWidget(string objName)
    {
        GameObject widgetGo = GameObject.Find("/UI Root (2D)/" + objName);
        if (widgetGo != null) {
            NGUIExtraWidget widget = widgetGo.GetComponent<NGUIExtraWidget>();
            destroyWidget(widget);
        }
    }

    public void destroyWidget3D(string objName)
    {
        GameObject widgetGo = GameObject.Find("/UI Root (3D)/" + objName);
        if (widgetGo != null) {
            NGUIExtraWidget widget = widgetGo.GetComponent<NGUIExtraWidget>();
            destroyWidget(widget);
        }
    }

    /// <summary>
    /// Destroys the named 2D widget and returns null if it exists; otherwise shows it and returns
    /// the new widget.
    /// </summary>
    public NGUIExtraWidget toggleWidget(string resPath, string objName, string groupName = null, int depthOffset = 0)
    {
        GameObject widgetGo = GameObject.Find("/UI Root (2D)/" + objName);
        if (widgetGo != null) {
            NGUIExtraWidget widget = widgetGo.GetComponent<NGUIExtraWidget>();
            destroyWidget(widget);

            return null;
        }
        else {
            return showWidget(resPath, objName, groupName, depthOffset);
        }
    }

    public NGUIExtraWidget toggleWidget3D(string resPath, string objName, string groupName = null, int depthOffset = 0)
    {
        GameObject widgetGo = GameObject.Find("/UI Root (3D)/" + objName);
        if (widgetGo != null) {
            NGUIExtraWidget widget = widgetGo.GetComponent<NGUIExtraWidget>();
            destroyWidget(widget);

            return null;
        }
        else {
            return showWidget3D(resPath, objName, groupName, depthOffset);
        }
    }

    /// <summary>
    /// Deactivates the widget and records overrideState as the active flag that restoreHiddenWidget
    /// will apply later. Hiding an already hidden widget logs an error and keeps the first record.
    /// </summary>
    public void hideWidget(NGUIExtraWidget widget, bool overrideState)
    {
        if (!hiddenWidgets.ContainsKey(widget)) {
            hiddenWidgets.Add(widget, new HiddenWidgetInfo(widget, overrideState));
            widget.CachedGo.SetActive(false);
        }
        else {
            Debug.LogError(string.Format("Widget \"{0}\" is hidden already.", widget.name));
        }
    }

    /// <summary>
    /// Records the widget's current activeSelf, so restoring returns it to how it was.
    /// </summary>
    public void hideWidget(NGUIExtraWidget widget)
    {
        hideWidget(widget, widget.CachedGo.activeSelf);
    }

    public bool isWidgetHidden(NGUIExtraWidget widget)
    {
        return hiddenWidgets.ContainsKey(widget);
    }

    public void restoreHiddenWidget(NGUIExtraWidget widget)
    {
        HiddenWidgetInfo hiddenWidgetInfo;
        bool getOk = hiddenWidgets.TryGetValue(widget, out hiddenWidgetInfo);
        if (getOk)
        {
            hiddenWidgetInfo.widget.CachedGo.SetActive(hiddenWidgetInfo.origState);
            hiddenWidgets.Remove(widget);
        }
        else {
            Debug.LogError(string.Format("Try to get unhidden widget \"{0}\".", widget.name));
        }
    }

    /// <summary>
    /// The keys are copied first because restoreHiddenWidget removes entries, which would break
    /// enumeration over the dictionary itself.
    /// </summary>
    public void restoreAllHiddenWidgets()
    {
        List<NGUIExtraWidget> keys = new List<NGUIExtraWidget>(hiddenWidgets.Keys);
        for (int i = 0, iMax = keys.Count; i < iMax; i++) {
            restoreHiddenWidget(keys[i]);
        }
    }

    public void delayShowWidget(string resPath, string widgetName, Action<NGUIExtraWidget> initAct = null, string groupName = null, int depthOffset = 0)
    {
        delayShowWidgets.Add(new DelayShowWidgetInfo(resPath, widgetName, initAct, groupName, depthOffset));
    }

    /// <summary>
    /// Shows each buffered request in insertion order and runs its initAct on the result, which is
    /// null if creation failed; the buffer is emptied afterwards.
    /// </summary>
    public void flushAllDelayWidgets()
    {
        for (int i = 0, iMax = delayShowWidgets.Count; i < iMax; i++) {
            DelayShowWidgetInfo info = delayShowWidgets[i];
            NGUIExtraWidget widget = showWidget(info.resPath, info.widgetName, info.groupName, info.depthOffset);
            if (info.initAct != null) {
                info.initAct(widget);
            }
        }

        delayShowWidgets.Clear();
    }

    /// <summary>
    /// Walks the hierarchy breadth first from transform and passes strings through getTransString:
    /// label text, input value and placeholder, and the format strings of NGUIExtraAnimNumLabel and
    /// KiMiDataBinding. Strings not in the _("...") form pass through unchanged.
    /// </summary>
    public void updateI18nString(Transform transform)
    {
        Queue<Transform> transQueue = new Queue<Transform>();
        transQueue.Enqueue(transform);
        while (transQueue.Count > 0)
        {
            Transform tran = transQueue.Dequeue();
            UILabel uiLabel = tran.GetComponent<UILabel>();
            if (uiLabel != null)
            {
                // Labels drawn with a bitmap font whose sprite name starts with Art keep their
                // text; labels without a bitmap font are translated.
                if (uiLabel.bitmapFont == null || !uiLabel.bitmapFont.spriteName.StartsWith("Art"))
                {
                    uiLabel.text = getTransString(uiLabel.text);
                }
                // Fonts and materials are swapped only on labels that already have a TrueType font
                // or a material, and only when initialize found replacements.
                if (i18nFont != null && uiLabel.trueTypeFont != null) {
                    uiLabel.trueTypeFont = i18nFont;
                }
                if (i18nMtrl != null && uiLabel.material != null) {
                    uiLabel.material = i18nMtrl;
                }
            }
            UIInput uiInput = tran.GetComponent<UIInput>();
            if (uiInput != null)
            {
                uiInput.value = getTransString(uiInput.value);
                uiInput.defaultText = getTransString(uiInput.defaultText);

            }
            NGUIExtraAnimNumLabel animNumLabel = tran.GetComponent<NGUIExtraAnimNumLabel>();
            if (animNumLabel != null)
            {
                animNumLabel.formatString = getTransString(animNumLabel.formatString);
            }
            KiMiDataBinding kimi = tran.GetComponent<KiMiDataBinding>();
            if (kimi != null)
            {
                kimi.formatString = getTransString(kimi.formatString);
            }
            foreach (Transform childTrans in tran)
            {
                // Children that carry an NGUIExtraComponent are not enqueued, so their whole
                // subtree is skipped.
                if (childTrans.GetComponent<NGUIExtraComponent>() == null)
                {
                    transQueue.Enqueue(childTrans);
                }
            }
        }
    }

    private string getTransString(string str)
    {
        if (str != null && str != string.Empty)
        {
            if (str.StartsWith("_(\"") || str.StartsWith("_('"))
            {
                if (str.EndsWith("\")") || str.EndsWith("')"))
                {
                    str = str.Substring(3, str.Length - 5);
                    str = Util._(str);
                    // GNU.Gettext's escape characters
                    str = chgCharRegex.Replace(str, "$1");
                    // alter space character
                    str = alterSpaceRegex.Replace(str, " ");
                    str = alterReturnRegex.Replace(str, "\n");
                }
            }
        }

        return str;
    }

    /// <summary>
    /// Shared creation path: loads the template by resPath, clones it under root and applies the 2D
    /// or 3D layer, the tag groupName and the name objName. The clone gets the template's local
    /// position and rotation with unit scale, then setup with the matching camera and root. Logs
    /// and returns null if loading or cloning fails.
    /// </summary>
    private NGUIExtraWidget createWidget(
        bool is3D, string resPath, string objName, string groupName, Transform root, int depthOffset)
    {
        NGUIExtraWidget tplWidget = Resources.Load(resPath, typeof(NGUIExtraWidget)) as NGUIExtraWidget;

        if (tplWidget != null)
        {
            NGUIExtraWidget widget = GameObject.Instantiate(tplWidget) as NGUIExtraWidget;
            if (widget != null)
            {
                Util.setLayer(widget.CachedTr, is3D ? uiLayer3D : uiLayer);
                // groupName must be a tag defined in the project, since Unity throws on unknown
                // tags both here and in FindGameObjectsWithTag.
                if(groupName != null) widget.tag = groupName;
                widget.name = objName;
                widget.CachedTr.parent = root;
                widget.CachedTr.localPosition = tplWidget.transform.localPosition;
                widget.CachedTr.localRotation = tplWidget.transform.localRotation;
                widget.CachedTr.localScale = Vector3.one;

                widget.setup(is3D ? uiCamera3D : uiCamera, is3D ? uiRoot3D : uiRoot, depthOffset);

                // Every other widget already tagged with groupName goes through destroyWidget, so
                // showing one widget of a group replaces the rest; the new widget is skipped
                // because it carries the tag too.
                if(groupName != null){
                    GameObject[] groupGos = GameObject.FindGameObjectsWithTag(groupName);
                    for(int i = 0 ; i < groupGos.Length ; ++i){
                        NGUIExtraWidget groupWidget = groupGos[i].GetComponent<NGUIExtraWidget>();
                        if(groupWidget != null && !groupWidget.Equals(widget)){
                            destroyWidget(groupWidget);
                        }
                    }
                }

                return widget;
            }
            else {
                Debug.LogError("The template isn't \"" + typeof(NGUIExtraWidget).Name + "\".");
            }
        }
        else
        {
            Debug.LogError("Can't load resource \"" + resPath + "\".");
        }

        return null;
    }

    /// <summary>
    /// Raises the static callbackAttributeE event; does nothing when nobody has subscribed.
    /// </summary>
    public static void onCallbackWithAttribute(NGUIExtraControl sender, string evt, NGUIExtraCallbackAttribute nguiAttr)
    {
        if (callbackAttributeE != null) {
            callbackAttributeE(sender, evt, nguiAttr);
        }
    }

    public delegate void OnWidgetShow(NGUIExtraWidget widget);
    public delegate void OnWidgetDestroy(NGUIExtraWidget widget);
}
