/*
 * Immediate-mode Unity GUI helpers that wrap GUILayout and GUI calls, adding tint colors, hot keys
 * and per-id state. OnGUI controls keep no state between frames, so static dictionaries keyed by a
 * caller-chosen int id hold slider values, toggles, text, scroll offsets and drag positions. Each
 * call seeds its entry on first use and writes the new value back. The Async methods instead queue
 * drawing closures, either appended to a capped list or replaced by id, and ensure that one hidden
 * GameObject with GHelperGUIOutput exists. Its OnGUI runs the list, then the keyed actions, then a
 * reset button. Ids are shared within each dictionary, so two controls of one kind with the same
 * id share one value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;

//页面输出模式【脚本挂载】
public class GHelperGUIOutput:MonoBehaviour
{
    /// <summary>
    /// Set by GHelper.DetectionHierarchyObj and invoked on every OnGUI event, so whatever it draws
    /// is redrawn for the layout, repaint and input passes alike.
    /// </summary>
    public Action OnGUICallback;

	void Start () { }
	void Update () { }

    /// <summary>
    /// Skips quietly when no callback is assigned, so the component can exist before GHelper wires
    /// it up.
    /// </summary>
    void OnGUI()
    {
        if (OnGUICallback == null) return;
        OnGUICallback();
    }
}


/// <summary>
/// GUI测试工具
/// </summary>
//页面输出模式【转发管线】
public static class GHelper
{
    //全局变量
    private static GameObject hierarchy;  //实例化对象标签          
    /// <summary>
    /// Compared with currNum before each unkeyed Async add; because the test is maximum &lt;
    /// currNum, adds still go through at counts 0 to 100, which allows up to 101 list entries.
    /// </summary>
    private static int maximum = 100;    //异步列表最大数目
    /// <summary>
    /// Raised only by the unkeyed Async calls; keyed calls that write into asyncGUIActDict leave it
    /// untouched.
    /// </summary>
    private static int currNum;       //当前计数器
    
    /// <summary>
    /// 异步模式列表
    /// </summary>
    static List<Action> asyncGUIActList = new List<Action>();
    /// <summary>
    /// 异步模式字典
    /// </summary>
    static Dictionary<int,Action> asyncGUIActDict = new Dictionary<int, Action>();
    /// <summary>
    /// 滚动条坐标集
    /// </summary>
    static Dictionary<int,Vector2> scrollViewVecDict = new Dictionary<int, Vector2>();
    /// <summary>
    /// 菜单按钮
    /// </summary>
    static Dictionary<int, bool> togBtnDict = new Dictionary<int,bool>();
    /// <summary>
    /// 文本输入框
    /// </summary>
    static Dictionary<int, string> txtFieldDict = new Dictionary<int,string>();
    /// <summary>
    /// 轮转按钮
    /// </summary>
    static Dictionary<int, List<string>> spinBtnDict = new Dictionary<int, List<string>>();
    /// <summary>
    /// 滑动条
    /// </summary>
    static Dictionary<int, float> sliderDict = new Dictionary<int, float>();
    /// <summary>
    /// 可拖动规则框
    /// </summary>
    static Dictionary<int, DragFrameArgs> rangeFrameDict = new Dictionary<int, DragFrameArgs>();

    /// <summary>
    /// 可拖动按钮
    /// </summary>
    static Dictionary<int, DragBoxArgs> dragBoxDict = new Dictionary<int, DragBoxArgs>();

    /// <summary>
    /// 悬浮提示框
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="content"></param>
    public static void FloatTipBox(Vector2 offset, object content)
    {
        // Uses the rectangle of the control laid out just before this call, shifted by offset, so
        // this must follow the control it annotates; a null content throws NullReferenceException
        // on ToString.
        var pos = GUILayoutUtility.GetLastRect();
        pos.x += offset.x;
        pos.y += offset.y;

        GUI.Box(pos, content.ToString());
    }
    /// <summary>
    /// 悬浮提示框进度条
    /// </summary>
    /// <returns></returns>缓存ID，偏移量
    public static float FloatTipHorSlider(int id, Vector2 offset)
    {
        // Keeps the raw slider position on a 0–100 scale, starting at 0 for a new id.
        if (!sliderDict.ContainsKey(id))
            sliderDict.Add(id, 0);

        var rect = GUILayoutUtility.GetLastRect();
        rect.x += offset.x;
        rect.y += offset.y;
        // Drawn with GUI rather than GUILayout, so it sits on the shifted last rect and takes no
        // space in the layout.
        sliderDict[id] = GUI.HorizontalSlider(rect, sliderDict[id], 0, 100);


        // Scales the stored value down for the caller: a stored 40 returns 0.4.
        return sliderDict[id] / 100;
    }

    //===对象列表S---------------------------
    /// <summary>
    /// 重复按钮
    /// </summary>
    /// <returns></returns>
    public static bool RepeatButton(object content)
    {
        // Unlike Button, this is true on every GUI pass while the button is held down, not just
        // once per click.
        return GUILayout.RepeatButton(content.ToString());
    }
    /// <summary>
    /// 重复按钮
    /// </summary>
    /// <returns></returns>
    public static bool RepeatButton(object content, Color col)
    {
        bool res = false;
        // Saves the current tint and restores it after drawing so the color applies to this one
        // control only; the same save-set-restore pattern recurs in every Color overload below.
        Color tmpCol = GUI.color;

        GUI.color = col;
        res = GUILayout.RepeatButton(content.ToString());
        GUI.color = tmpCol;

        return res;
    }
    /// <summary>
    /// 循环按钮
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public static string SpinButton(int id,params  object[] content)
    {
        // Returns null on passes without a click, and the label that was showing at the moment of
        // the click otherwise.
        string res = null;
        // The content array is read only on the first call for an id; later calls with other
        // content keep the stored labels.
        if(!spinBtnDict.ContainsKey(id))
        {
            var strList = new List<string>();
            strList.AddRange(Array.ConvertAll(content,m => m.ToString()));
            spinBtnDict.Add(id, strList);
        }

        if(GUILayout.Button(spinBtnDict[id].FirstOrDefault()))
        {
            res = spinBtnDict[id].FirstOrDefault();
            // After a click the stored list is replaced by a new list built from IndexMove(false),
            // which decides the label shown next.
            spinBtnDict[id] = new List<string>(spinBtnDict[id].IndexMove(false));
        }
        return res;
    }

    public static string SpinButton(int id,Color col, params object[] content)
    {
        Color tmpCol = GUI.color;
        GUI.color = col;
        var res = SpinButton(id, content);
        GUI.color = tmpCol;

        return res;
    }
    //===对象列表E---------------------------

    /// <summary>
    /// 生成一个横向进度条,默认最大值为100
    /// </summary>
    /// <returns></returns>储存ID，进度条值
    public static float HorSlider(int id)
    {
        // Discards the change flag; the value stays on the 0–1 scale of the overload below.
        bool temp = false;
        return HorSlider(id, out temp);
    }
    /// <summary>
    /// 生成一个横向进度条,默认最大值为100
    /// </summary>
    /// <returns></returns>储存ID，输出是否值发生变化
    public static float HorSlider(int id ,out bool isChange)
    {
        isChange = false;
        if(!sliderDict.ContainsKey(id))
            sliderDict.Add(id, 0);

        // The stored value is kept between 0 and 1; it is multiplied by 100 for the 0–100 slider
        // and divided back, so a stored 0.25 draws at 25.
        var currVal = GUILayout.HorizontalSlider(sliderDict[id] * 100, 0, 100) / 100;
        // Exact float comparison: any drag that moves the slider sets isChange, while an untouched
        // slider returns the same value with false.
        if (sliderDict[id] != currVal)
            isChange = true;
        sliderDict[id] = currVal;

        return sliderDict[id];
    }
    /// <summary>
    /// 重置滑动条数值
    /// </summary>
    /// <param name="id"></param>
    public static void ResetSliderValue(int id)
    {
        // The dictionary indexer adds a missing id, so this also seeds an id that was never drawn.
        sliderDict[id] = 0;
    }
    /// <summary>
    /// 获取滑动条当前数值
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>ID
    public static float GetSliderValue(int id)
    {
        // Reading an unknown id creates it at 0 instead of throwing.
        if (!sliderDict.ContainsKey(id))
            sliderDict.Add(id, 0);

        return sliderDict[id];
    }
    /// <summary>
    /// 按钮
    /// </summary>
    /// <returns></returns>
    public static bool Button()
    {
        return GUILayout.Button("Button");
    }
    /// <summary>
    /// 按钮
    /// </summary>
    /// <returns></returns>
    public static bool Button(KeyCode hotKey)
    {
        return Button("Button",Color.white,hotKey);
    }
    /// <summary>
    /// 按钮
    /// </summary>
    /// <returns></returns>
    public static bool Button(object content)
    {
        return Button(content, Color.white, KeyCode.None);
    }
    /// <summary>
    /// 按钮
    /// </summary>
    /// <param name="content"></param>
    /// <param name="hotKey">热键绑定</param>
    /// <returns></returns>
    public static bool Button(object content,KeyCode hotKey)
    {
        return Button(content, Color.white, hotKey);
    }
    /// <summary>
    /// 按钮
    /// </summary>
    /// <returns></returns>
    public static bool Button(object content,Color col)
    {
        return Button(content, col, KeyCode.None);
    }
    /// <summary>
    /// Every other Button overload ends here, with white and KeyCode.None as the defaults.
    /// </summary>
    public static bool Button(object content, Color col, KeyCode hotKey)
    {
        bool isChange = false;
        Color tmpCol = GUI.color;

        GUI.color = col;
        isChange = GUILayout.Button(content.ToString());
        // When the button was not clicked and a hot key is set, a key-down event with a matching
        // key code counts as a press.
        isChange = isChange == false && hotKey!= KeyCode.None ? 
            Event.current.type == EventType.KeyDown && Event.current.keyCode == hotKey : isChange;
        GUI.color = tmpCol;

        return isChange;
    }
    /// <summary>
    /// 重置菜单按钮
    /// </summary>
    /// <param name="id"></param>
    public static void ResetTogButton(int id)
    {
        // Does nothing for an id that has never been drawn, so a later TogButton still starts it
        // at false.
        if (!togBtnDict.ContainsKey(id))
            return;

        bool res = togBtnDict[id];
        res = false;
        togBtnDict[id] = res;
    }
    /// <summary>
    /// 菜单按钮
    /// </summary>
    /// <returns></returns>
    public static bool TogButton(int id)
    {
        // A new toggle starts off; each click flips the stored value.
        if (!togBtnDict.ContainsKey(id))
            togBtnDict.Add(id, false);
        var res = togBtnDict[id];
        
        if (GUILayout.Button("Toggle Button"))
        {
            res = !res;
        }
        togBtnDict[id] = res;

        // Returns the stored on/off state, not whether a click happened, so it stays true on every
        // pass until clicked again.
        return togBtnDict[id];
    }
    /// <summary>
    /// 菜单按钮
    /// </summary>
    /// <returns></returns>
    public static bool TogButton(int id, Color col)
    {
        bool isChange = false;
        Color tmpCol = GUI.color;

        GUI.color = col;
        // Resolves to the TogButton(int, object) overload with a fixed caption, so it shares state
        // with any other toggle using this id.
        isChange = TogButton(id,"Toggle Button");
        GUI.color = tmpCol;

        return isChange;
    }
    /// <summary>
    /// 菜单按钮
    /// </summary>
    /// <returns></returns>
    public static bool TogButton(int id, object content)
    {
        if (!togBtnDict.ContainsKey(id))
            togBtnDict.Add(id, false);
        var res = togBtnDict[id];

        if (GUILayout.Button(content.ToString()))
        {
            res = !res;
        }
        togBtnDict[id] = res;

        return togBtnDict[id];
    }
    /// <summary>
    /// 菜单按钮
    /// </summary>
    /// <returns></returns>
    public static bool TogButton(int id, object content, Color col)
    {
        bool isChange = false;
        Color tmpCol = GUI.color;

        GUI.color = col;
        // The call lands on TogButton(int, object), so the color overloads and plain overloads
        // share one stored state per id.
        isChange = TogButton(id, content.ToString());
        GUI.color = tmpCol;

        return isChange;
    }

    /// <summary>
    /// 设置文本框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="txt"></param>
    public static void SetTextFieldResult(int id, string txt)
    {
        // Overwrites or adds the stored text, so the next TextField draw for this id shows it.
        txtFieldDict[id] = txt;
    }
    /// <summary>
    /// 获取文本框ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetTextFieldResult(int id)
    {
        // The id must already exist, either drawn or set, or the dictionary throws
        // KeyNotFoundException.
        return txtFieldDict[id];
    }
    /// <summary>
    /// 获取文本框范围ID(封闭端点)
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static string[] GetTextFieldRangeResult(int min,int max)
    {
        // Closed range: min 3 and max 5 give a length of 3 and ids 3, 4, 5; a max one below min
        // gives an empty array.
        int[] idArr = new int[max - min + 1];

        for (int i = 0; i < idArr.Length; i++)
            idArr[i] = min++;
        return GetTextFieldRangeResult(idArr);
    }
    /// <summary>
    /// 获取文本框范围ID(数组)
    /// </summary>
    /// <param name="idArr"></param>
    /// <returns></returns>
    public static string[] GetTextFieldRangeResult(int[] idArr)
    {
        // Each id goes through GetTextFieldResult, so one missing id makes the whole call throw.
        var resArr = new string[idArr.Length];

        for (int i = 0; i < resArr.Length; i++)
        {
            resArr[i] = GetTextFieldResult(idArr[i]);
        }

        return resArr;
    }
    /// <summary>
    /// 整型文本框
    /// tipTxt对象参数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int IntTextField(int id, object tipTxt)
    {
        // Passes the current GUI.color, which tints only the prompt label in the called TextField
        // overload.
        return IntTextField(id, tipTxt, GUI.color);
    }
    /// <summary>
    /// 整型文本框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="tipTxt"></param>
    /// <param name="col"></param>
    /// <returns></returns>
    public static int IntTextField(int id, object tipTxt, Color col)
    {
        int num = 0;
        string resTxt = TextField(id, tipTxt, col);
        // The TryParse result is ignored, and empty, non-numeric or out-of-range text leaves num
        // at 0, so a failed parse and a typed 0 look the same.
        int.TryParse(resTxt, out num);

        return num;
    }
    /// <summary>
    /// 浮点型文本框
    /// tipTxt对象参数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static float FloatTextField(int id, object tipTxt)
    {
        return FloatTextField(id, tipTxt, GUI.color);
    }
    /// <summary>
    /// 浮点型文本框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="tipTxt"></param>
    /// <param name="col"></param>
    /// <returns></returns>
    public static float FloatTextField(int id, object tipTxt, Color col)
    {
        float num = 0;
        string resTxt = TextField(id, tipTxt, col);
        // As in the int version, text such as "abc" yields 0; parsing follows the current
        // culture's number format.
        float.TryParse(resTxt, out num);

        return num;
    }
    /// <summary>
    /// 文本框
    /// </summary>
    /// <returns></returns>
    public static string TextField(int id)
    {
        // The field starts empty for a new id, and the edited string returned by
        // GUILayout.TextField is written back so typing carries into the next pass.
        if (!txtFieldDict.ContainsKey(id))
            txtFieldDict.Add(id, string.Empty);

        var res = txtFieldDict[id];
        res = GUILayout.TextField(res);
        txtFieldDict[id] = res;

        return txtFieldDict[id];
    }
    /// <summary>
    /// 文本框
    /// </summary>
    /// <returns></returns>
    public static string TextField(int id,Color col)
    {
        string res = string.Empty;
        Color tmpCol = GUI.color;

        GUI.color = col;
        res = TextField(id);
        GUI.color = tmpCol;

        return res;
    }
    /// <summary>
    /// 带提示的文本框
    /// </summary>
    /// <param name="tipTxt"></param>
    /// <returns></returns>
    public static string TextField(int id, object tipTxt)
    {
        string res = string.Empty;
        // Label and field share one horizontal row, and the Begin/End pair must stay balanced.
        GUILayout.BeginHorizontal();
        {
            GUILayout.Label(tipTxt.ToString());
            res = TextField(id);
        }
        GUILayout.EndHorizontal();

        return res;
    }
    /// <summary>
    /// 带提示的文本框
    /// </summary>
    /// <param name="tipTxt"></param>
    /// <returns></returns>
    public static string TextField(int id, object tipTxt,Color tipTxtCol)
    {
        string res = string.Empty;
        GUILayout.BeginHorizontal();
        {
            // Only the prompt label is tinted; the field keeps the current color.
            GHelper.Label(tipTxt.ToString(), tipTxtCol);
            res = TextField(id);
        }
        GUILayout.EndHorizontal();

        return res;
    }
    /// <summary>
    /// 带提示的文本框
    /// </summary>
    /// <param name="tipTxt"></param>
    /// <returns></returns>
    public static string TextField(int id, object tipTxt, Color tipTxtCol,Color fieldCol)
    {
        string res = string.Empty;
        GUILayout.BeginHorizontal();
        {
            GHelper.Label(tipTxt.ToString(), tipTxtCol);
            // Here the field gets its own tint, separate from the label's.
            res = TextField(id, fieldCol);
        }
        GUILayout.EndHorizontal();

        return res;
    }

    /// <summary>
    /// 输出块
    /// </summary>
    public static void BeginLTBlock()
    {
        // Opens a full-screen GUILayout area from the top-left corner; it must be closed with
        // EndBlock.
        GUILayout.BeginArea(new Rect(0, 0,Screen.width, Screen.height));
    }

    public static void BeginBMBlock(int heightSub = 20)
    {
        // Bottom-middle strip: on a 1920x1080 screen with the default 20 this is Rect(640, 1060,
        // 640, 1080), so only the lowest 20 pixels are on screen.
        GUILayout.BeginArea(new Rect(Screen.width / 3, Screen.height-heightSub, Screen.width / 3, Screen.height));
    }
    /// <summary>
    /// 输出块
    /// </summary>
    public static void BeginRightBlock(int segment)
    {
        // Integer division: segment 4 on a 1920-wide screen gives 1920/4*3 = 1440, an area from x
        // 1440 with width 480; segment 1 gives the full width, and segment 0 throws
        // DivideByZeroException.
        int svsg = Screen.width / segment * (segment - 1);
        GUILayout.BeginArea(new Rect(svsg, 0, Screen.width - svsg, Screen.height));
    }

    /// <summary>
    /// 输出块终止
    /// </summary>
    public static void EndBlock()
    {
        // Closes the innermost area opened by one of the Begin...Block methods.
        GUILayout.EndArea(); 
    }

    /// <summary>
    /// 输出单个标签
    /// </summary>
    /// <param name="content"></param>
    public static void Label(object content, Color col)
    {
        Color tmpCol = GUI.color;
        GUI.color = col;
        Label(content);
        GUI.color = tmpCol;
    }
    /// <summary>
    /// 输出单个标签
    /// </summary>
    public static void Label(object content)
    {
        // A null content is shown as the text Null rather than throwing.
        GUILayout.Label(content==null ? "Null":content.ToString());
    }
    public static void Labels(object[] contentArr)
    {
        for (int i = 0; i < contentArr.Length; i++)
        {
            GUILayout.Label(contentArr[i]==null ? "Null":contentArr[i].ToString()); 
        }
    }
    /// <summary>
    /// 输出多组标签，提供选择委托
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="contentArr"></param>
    public static void Labels<T>(T[] contentArr,Func<T,object> selection)
    {
        for (int i = 0; i < contentArr.Length; i++)
        {
            // The selector's result is converted with ToString, one label per element in array
            // order.
            GUILayout.Label(selection(contentArr[i]).ToString());
        }
    }
    /// <summary>
    /// 开始水平追加
    /// </summary>
    public static void BeginHorizontal()
    {
        GUILayout.BeginHorizontal();
    }
    /// <summary>
    /// 终止水平追加
    /// </summary>
    public static void EndHorizontal()
    {
        GUILayout.EndHorizontal();
    }
    /// <summary>
    /// 开始滚动条
    /// </summary>
    public static void BeginScrollView(int id = 0)
    {
        // Each id keeps its own scroll offset, starting at the top-left; writing back the position
        // returned by BeginScrollView is what lets the view scroll at all.
        if (!scrollViewVecDict.ContainsKey(id))
            scrollViewVecDict.Add(id, new Vector2(0, 0));

        var vec = scrollViewVecDict[id];
        vec = GUILayout.BeginScrollView(vec);
        scrollViewVecDict[id] = vec;
    }
    /// <summary>
    /// 终止滚动条
    /// </summary>
    public static void EndScrollView()
    {
        // Takes no id, because GUILayout closes the innermost open scroll view.
        GUILayout.EndScrollView();
    }
    /// <summary>
    /// 原始间距
    /// </summary>
    public static void Space(float pixels = 10)
    {
        GUILayout.Space(pixels);
    }
    /// <summary>
    /// 输出框
    /// </summary>
    public static void Box(object content, Color col)
    {
        Color tmpCol = GUI.color;
        GUI.color = col;
        Box(content);
        GUI.color = tmpCol;
    }
    /// <summary>
    /// 输出框
    /// </summary>
    public static void Box(object content)
    {
        GUILayout.Box(content == null ? "Null" : content.ToString());
    }
    /// <summary>
    /// 输出多组内容
    /// </summary>
    public static void Boxs<T>(IEnumerable<T> contentArr)
    {
        // Passes a null selector, which Boxs treats as showing each item itself.
        Boxs(contentArr,null);
    }
    /// <summary>
    /// 输出多组内容
    /// </summary>
    public static void Boxs<T>(IEnumerable<T> contentArr, Func<T,object> selection)
    {
        // A null sequence draws a single box reading Array Null instead of throwing.
        if (contentArr == null)
        {
            Box("Array Null");
            return;
        }

        foreach (var item in contentArr)
        {
            // Each item, or its selected value, goes through Box, so null values show as Null.
            Box(selection == null ? item : selection(item));
        }
    }
    /// <summary>
    /// 输出拖动规则框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public static Vector2 DragBox(int id, Vector2 originPos, float size, string name, Color col, Action<int> onDrag = null)
    {
        var tmpCol = GUI.color;
        GUI.color = col;
        var tmpVec = DragBox(id, originPos, size, name, onDrag);
        GUI.color = tmpCol;
        return  tmpVec;
    }
    /// <summary>
    /// 输出拖动规则框
    /// </summary>
    /// <param name="id"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public static Vector2 DragBox(int id, Vector2 originPos, float size, string name = "", Action<int> onDrag = null)
    {
        // originPos and size only seed the entry; once an id exists, later values for them are
        // ignored and the stored position is used.
        if (!dragBoxDict.ContainsKey(id))
        {
            dragBoxDict.Add(id, new DragBoxArgs()
            {
                size = size,
                pos = originPos
            });
        }
        // DragBoxArgs is a struct, so args is a copy; storing it back below is what keeps the new
        // position.
        var args = dragBoxDict[id];
        // The inner callback adds the id, so one onDrag handler can tell several boxes apart.
        args.pos = DragBox(dragBoxDict[id].pos, dragBoxDict[id].size, name,() =>
            {
                if (onDrag != null)
                    onDrag(id);
            });
        dragBoxDict[id] = args;
        return dragBoxDict[id].pos;
    }

    public static Vector2 DragBox(Vector2 pos,float size,string name = "",Action onDrag = null)
    {
        // The square is centered on pos: pos (100, 100) with size 20 gives Rect(90, 90, 20, 20).
        Rect rect = new Rect(pos.x - size / 2, pos.y - size / 2, size, size);
        // RepeatButton is true on each GUI pass while held, so the box follows the mouse for as
        // long as it is pressed and onDrag fires on each of those passes.
        if (GUI.RepeatButton(rect, name))
        {
            // mousePosition is in the coordinates of the current GUI area or group, the same space
            // as the rect.
            Vector2 doragPos = Event.current.mousePosition;  //得到鼠标的位置坐标
            pos = doragPos; //赋值给物体的位置属性（进行整体位移）
            if(onDrag != null)
                onDrag();
        }
        return pos;
    }

    public static Rect DragFrame(int id,Vector2 handle1, Vector2 handle2, float handleSize)
    {
        // As with DragBox, the handles and size are used only when the id is first seen.
        if(!rangeFrameDict.ContainsKey(id))
            rangeFrameDict.Add(id, new DragFrameArgs()
            {
                handle1 = handle1,
                handle2 = handle2,
                handleSize = handleSize
            });
        // The frame is redrawn, and the updated copy, including currRect, replaces the stored one.
        rangeFrameDict[id] = DragFrame(rangeFrameDict[id]);

        return rangeFrameDict[id].currRect;
    }

    public static void SetDragFrame(int id,Vector2 handle1, Vector2 handle2, float handleSize)
    {
        // Only an existing frame is replaced and an unknown id is ignored, so the frame must be
        // drawn once first; currRect returns to its default until the next DragFrame draw.
        if (!rangeFrameDict.ContainsKey(id))
            return;
        rangeFrameDict[id] = new DragFrameArgs()
        {
            handle1 = handle1,
            handle2 = handle2,
            handleSize = handleSize
        };
    }
    public static void ResetDragFrame(int id)
    {
        // Removing the entry makes the next DragFrame call for this id start again from the
        // handles it is given.
        if (rangeFrameDict.ContainsKey(id))
            rangeFrameDict.Remove(id);
    }
    public static DragFrameArgs DragFrame(DragFrameArgs args)
    {
        //绘制坐标的两个按钮 以坐标为中心
        args.handle1 = DragBox(args.handle1,args.handleSize);
        // Both handles are drawn without a caption or callback, and each moves independently.
        args.handle2 = DragBox(args.handle2,args.handleSize);

        //绘制一个Box
        args.currRect = new Rect(args.handle1.x, args.handle1.y, args.handle2.x - args.handle1.x, args.handle2.y - args.handle1.y);
        // handle1 is the top-left corner and handle2 sets the size: handles (100, 100) and (300,
        // 250) give Rect(100, 100, 200, 150); if handle2 is left of or above handle1, the width or
        // height is negative.
        GUI.Box(args.currRect, " ");

        return args;
    }

    /// <summary>
    /// 获取拖动区域范围
    /// </summary>
    /// <returns></returns>
    public static Rect GetDragFrameRect(int id)
    {
        // Reads the rectangle from the last draw; an id that was never drawn throws
        // KeyNotFoundException.
        return rangeFrameDict[id].currRect;
    }

    /// <summary>
    /// 异步输出标签
    /// </summary>
    /// <param name="content"></param>
    public static void AsyncLabel(int id, object content)
    {
        AsyncLabel(id,content, Color.white);
    }
    /// <summary>
    /// 异步输出标签(带颜色)
    /// </summary>
    /// <param name="content"></param>
    public static void AsyncLabel(int id, object content,Color col)
    {
        // Keyed entries are replaced on each call, so the queue shows only the latest content for
        // this id, and keyed calls do not count against the cap.
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                Label(content, col);
            });
        else
            asyncGUIActDict[id] = () => Label(content, col);

        // Ensures the hidden output object exists; without it no queued action is ever drawn.
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步输出标签
    /// </summary>
    /// <param name="content"></param>
    public static void AsyncLabel(object content)
    {
        AsyncLabel(content, Color.white);
    }
    /// <summary>
    /// 异步输出标签(带颜色)
    /// </summary>
    /// <param name="content"></param>
    public static void AsyncLabel(object content,Color col)
    {
        // Once the count passes the cap, further unkeyed calls are dropped silently until the
        // queue is cleared.
        if (maximum < currNum)
            return;

        asyncGUIActList.Add(() =>
        {
            // content and col are captured, so the label is redrawn with these values on every GUI
            // pass until cleared.
            Label(content,col);
        });
        // This count is reset by AsyncClear and the reset button, which frees space in the capped
        // list.
        currNum++;
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步输出多组内容
    /// </summary>
    public static void AsyncBoxs<T1,T2>(IEnumerable<T1> enumerable,Func<int,T1,T2> selection)
    {
        // idCount runs from 0 in enumeration order and is only handed to the selector; each result
        // goes to the unkeyed AsyncBox overload, so it uses up a slot in the capped list like any
        // other list entry.
        int idCount = 0;
        foreach (var item in enumerable)
        {
            AsyncBox(selection(idCount,item));
            idCount++;
        }
    }
    /// <summary>
    /// 异步输出多组内容
    /// </summary>
    public static void AsyncBoxs<T>(IEnumerable<T> enumerable)
    {
        foreach (var item in enumerable)
        {
            // Each item takes one slot of the capped list, and items past the cap are dropped.
            AsyncBox(item);
        }
    }
    /// <summary>
    /// 异步输出框
    /// </summary>
    public static void AsyncBox(int id, object content)
    {
        AsyncBox(id, content, Color.white);
    }
    /// <summary>
    /// 异步输出框
    /// </summary>
    public static void AsyncBox(int id, object content,Color col)
    {
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                Box(content, col);
            });
        else
            asyncGUIActDict[id] = () => Box(content, col);

        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步输出框
    /// </summary>
    public static void AsyncBox(object content)
    {
        AsyncBox(content, Color.white);
    }
    /// <summary>
    /// 异步输出框
    /// </summary>
    public static void AsyncBox(object content,Color col)
    {
        if (maximum < currNum)
            return;

        asyncGUIActList.Add(() =>
        {
            Box(content, col);
        });
        currNum++;
        DetectionHierarchyObj();
    }
    //按钮【输入NAME，返回值】
    /// <summary>
    /// 异步按钮组
    /// </summary>
    /// <param name="source"></param>
    /// <param name="getName"></param>
    /// <param name="result"></param>
    public static void AsyncButtons<T>(T[] source, Func<T, string> getName, Action<T> result)
    {
        foreach (var item in source)
        {
            // Each closure gets its own copy of the item, so every button passes its own element
            // to result.
            var tmpItem = item;//prev闭包问题
            // These buttons go to the capped list, with no hot key.
            AsyncButton(getName(item), () => result(tmpItem),KeyCode.None);
        }
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncButton(string name, Action result,KeyCode keyCode)
    {
        if (maximum < currNum)
            return;

        asyncGUIActList.Add(() =>
        {
            // result runs during the GUI pass in which the button reports a press, inside the
            // output object's OnGUI.
            if (Button(name,keyCode))
            {
                result();
            }
        });

        currNum++;
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    public static void AsyncButton(string name, Action result,Color col, KeyCode keyCode)
    {
        if (maximum < currNum)
            return;

        asyncGUIActList.Add(() =>
        {
            if (Button(name,col,keyCode))
            {
                result();
            }
        });
        currNum++;
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    public static void AsyncButton(string name, Action result,Color col)
    {
        if (maximum < currNum)
            return;

        asyncGUIActList.Add(() =>
        {
            if (Button(name,col))
            {
                result();
            }
        });
        currNum++;
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncButton(int id, string name, Action result)
    {
        // Goes to the Color overload, which has no hot key.
        AsyncButton(id, name, result,Color.white);
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncButton(int id, string name, Action result,KeyCode keyCode)
    {
        // Both branches build the same closure; an id holds one action, so queueing another keyed
        // control with this id replaces it.
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                if (Button(name, keyCode))
                {
                    result();
                }
            });
        else
            asyncGUIActDict[id] = () =>
            {
                if (Button(name, keyCode))
                {
                    result();
                }
            };
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncButton(int id, string name, Action result,Color col, KeyCode keyCode)
    {
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                if (Button(name,col, keyCode))
                {
                    result();
                }
            });
        else
            asyncGUIActDict[id] = () =>
            {
                if (Button(name, col, keyCode))
                {
                    result();
                }
            };
        DetectionHierarchyObj();
    }

    /// <summary>
    /// 异步按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncButton(int id, string name, Action result,Color col)
    {
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                if (Button(name, col))
                {
                    result();
                }
            });
        else
            asyncGUIActDict[id] = () =>
            {
                if (Button(name, col))
                {
                    result();
                }
            };
        DetectionHierarchyObj();
    }
    /// <summary>
    /// 异步菜单按钮
    /// </summary>
    /// <param name="name"></param>
    public static void AsyncTogButton(int id, string name, Action result,Color col)
    {
        if (!asyncGUIActDict.ContainsKey(id))
            asyncGUIActDict.Add(id, () =>
            {
                // TogButton returns the stored state, so once toggled on, result runs on every GUI
                // pass until the toggle is clicked off; that state lives in togBtnDict under the
                // same id, which AsyncClear does not reset.
                if (TogButton(id,name, col))
                {
                    result();
                }
            });
        else
            asyncGUIActDict[id] = () =>
            {
                if (TogButton(id,name, col))
                {
                    result();
                }
            };
        DetectionHierarchyObj();
    }

    /// <summary>
    /// 异步列表重置
    /// </summary>
    public static void AsyncClear()
    {
        // currNum is reset, so space in the capped list is freed.
        asyncGUIActList.Clear();
        // Keyed actions are removed too, so ids queued earlier must be queued again to reappear.
        asyncGUIActDict.Clear();
        currNum = 0;
    }

    public static void DetectionHierarchyObj()
    {
        // Unity's == null is also true for a destroyed object, so if the GameObject is destroyed,
        // for example by a scene load, the next Async call makes a new one while the static queues
        // carry over.
        if (hierarchy == null)
        {
            hierarchy = new GameObject("GHelper");
            var act = hierarchy.AddComponent<GHelperGUIOutput>();
            // The callback reads the static collections directly, so it keeps working after
            // AsyncClear without being rewired.
            act.OnGUICallback = () =>
                {
                    if (asyncGUIActList == null)
                        return;

                    // Iterates over a copy, so a result callback that queues or clears actions
                    // during drawing does not break the enumeration.
                    foreach (var item in asyncGUIActList.ToArray())
                    {
                        item();
                    }

                    // Keyed actions follow all list entries, in the dictionary's enumeration
                    // order, again over a copy of the values.
                    foreach (var item in new List<Action>(asyncGUIActDict.Values))
                    {
                        item();
                    }

                    // Drawn after every queued control, so the reset button always sits at the
                    // bottom; pressing it or the C key empties both queues and resets currNum.
                    if(GHelper.Button("===Reset===",Color.red,KeyCode.C))
                    {
                        asyncGUIActDict.Clear();
                        asyncGUIActList.Clear();
                        currNum = 0;
                    }

                };
            // NotEditable blocks editing the object in the Inspector; it still appears in the
            // Hierarchy.
            hierarchy.hideFlags = HideFlags.NotEditable;
        }
    }


    /// <summary>
    /// Per-id state of a keyed DragBox: pos is the center of the square and size is its side.
    /// </summary>
    public struct DragBoxArgs
    {
        public Vector2 pos;
        public float size;
    }

    /// <summary>
    /// Per-id state of a drag frame: the two handle centers, their side length, and the rectangle
    /// computed on the last draw.
    /// </summary>
    public struct DragFrameArgs
    {
        public Vector2 handle1;
        public Vector2 handle2;
        public float handleSize;
        public Rect currRect;
    }

}
