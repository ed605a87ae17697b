/*
 * Hosts notice dialogs as children of rootTr: number boards, prompts, timed notice boards and text
 * input dialogs. Each is cloned from its template by createNotice and then configured through the
 * clone's setup. Prompts are placed further along z for each prompt already open, and a new notice
 * message joins a board opened less than four seconds ago instead of opening another. hidePrompt
 * and hideInput destroy every active dialog of their kind found under this widget.
 */
using UnityEngine;
using System;


[AddComponentMenu("NGUIExtra/Notice")]
public class NGUIExtraNotice : NGUIExtraWidget
{
    public delegate void ButtonCallback(object userData);
    public delegate void InputButtonCallback(object userData, string msg);

    public Transform rootTr;
    public NGUIExtraNoticePrompt promptDlgTemplate;
	public NGUIExtraNoticeBoard boardDlgTemplate;
    public NGUIExtraNoticeInput inputDlgTemplate;
    public NGUIExtraNoticeNumber numberTemplate;

    /// <summary>
    /// Opens a number board from numberTemplate at depth 0 and forwards the callbacks and
    /// isAutoClose to its setup; returns null if the template is missing or cloning fails.
    /// </summary>
    public NGUIExtraNoticeNumber showNumberBoard(
        string title, 
        Action<NGUIExtraNoticeNumber, NGUIExtraControl> onBtnOkClicked = null, object btnOkUserData = null, 
        ButtonCallback onBtnCloseClicked = null, object btnCloseUserData = null, bool isAutoClose = true)
    {
        NGUIExtraNoticeNumber promptDlg = createNotice<NGUIExtraNoticeNumber>(numberTemplate, "panel_number_board", 0.0f);
        if (promptDlg != null)
        {
            promptDlg.setup(title, 
                onBtnOkClicked, btnOkUserData, onBtnCloseClicked, btnCloseUserData, 
                3, isAutoClose);
        }

        return promptDlg;
    }

    public NGUIExtraNoticePrompt showPrompt(string msg, bool showBtnClose, bool showBtnCancel, Color textColor, Color titleColor, 
        ButtonCallback onBtnOkClicked = null, object btnOkUserData = null, 
        ButtonCallback onBtnCloseClicked = null, object btnCloseUserData = null, 
        ButtonCallback onBtnCancelClicked = null, object btnCancelUserData = null,
        string notShowAgainVariableName = "")
    {
        NGUIExtraNoticePrompt[] currPanels = this.gameObject.GetComponentsInChildren<NGUIExtraNoticePrompt>();
        // Each open prompt moves the new one 50 units further along negative z: with two already
        // open it sits at z = -100.
        NGUIExtraNoticePrompt promptDlg = createNotice<NGUIExtraNoticePrompt>(promptDlgTemplate, "panel_notice_prompt", currPanels.Length * -50.0f);
        if (promptDlg != null)
        {
            promptDlg.setup(msg, MoeOfLegends.Util._("Prompt"), showBtnClose, showBtnCancel, textColor, titleColor, 
                onBtnOkClicked, btnOkUserData, 
                onBtnCancelClicked, btnCancelUserData, 
                onBtnCloseClicked, btnCloseUserData, notShowAgainVariableName);

            return promptDlg;
        }

        return null;
    }

    public NGUIExtraNoticeBoard showNotice(string msg, Color textColor = default, Color textBackgroundColor = default)
    {
        NGUIExtraNoticeBoard[] currBoards = this.gameObject.GetComponentsInChildren<NGUIExtraNoticeBoard>();
        for (int i = 0, iMax = currBoards.Length; i < iMax; ++i)
        {
            // Uses real time since startup, so time scale has no effect; the first board younger
            // than 4 seconds gets the message appended on a new line and is returned.
            if (Time.realtimeSinceStartup - currBoards[i].startTime < 4.0f)
            {
                currBoards[i].setText(currBoards[i].getText() + "\n" + msg, false);
                return currBoards[i];
            }
        }

        NGUIExtraNoticeBoard dlg = createNotice<NGUIExtraNoticeBoard>(boardDlgTemplate, "panel_notice_board", -50.0f);
        if (dlg != null)
        {
            // The older boards are handed to the new board's setup, or null when none exist.
            dlg.setup(msg, textColor, textBackgroundColor, (currBoards != null && currBoards.Length > 0) ? currBoards : null);
            return dlg;
        }

        return null;
    }

    /// <summary>
    /// Opens an input dialog at depth 0, prefilled with input and titled with the translation of
    /// Input; returns null on failure.
    /// </summary>
    public NGUIExtraNoticeInput showInput(string msg, string input, string tooltip, bool numberOnly,
        InputButtonCallback onBtnOkClicked = null, object btnOkUserData = null,
        InputButtonCallback onBtnCloseClicked = null, object btnCloseUserData = null, bool isAutoClose = true)
    {
        NGUIExtraNoticeInput inputDlg = createNotice<NGUIExtraNoticeInput>(inputDlgTemplate, "panel_notice_input", 0.0f);
        if (inputDlg != null)
        {
            inputDlg.setup(msg, MoeOfLegends.Util._("Input"), input, tooltip, numberOnly, 
                onBtnOkClicked, btnOkUserData, 
                onBtnCloseClicked, btnCloseUserData, isAutoClose);
            return inputDlg;
        }

        return null;
    }

    public void hidePrompt()
    {
        // GetComponentsInChildren only finds active prompts, and Destroy takes effect after the
        // current frame's update.
        NGUIExtraNoticePrompt[] currPanels = this.gameObject.GetComponentsInChildren<NGUIExtraNoticePrompt>();
        for (int i = 0; i < currPanels.Length; ++i) {
            Destroy(currPanels[i].gameObject);
        }
    }

    public void hideInput()
    {
        NGUIExtraNoticeInput[] currPanels = this.gameObject.GetComponentsInChildren<NGUIExtraNoticeInput>();
        for (int i = 0; i < currPanels.Length; ++i) {
            Destroy(currPanels[i].gameObject);
        }
    }

    protected override void initialize()
    {
        base.initialize();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    /// <summary>
    /// Clones template, names it objName, parents it to rootTr and places it at (0, 0, depth) with
    /// unit scale. The cast to T gives null when the clone is not a T, and that case logs an error
    /// and returns null, as does a null template.
    /// </summary>
    private T createNotice<T>(NGUIExtraSubWidget template, string objName, float depth) where T : NGUIExtraSubWidget
    {
        if (template != null)
        {
            T noticeDlg = GameObject.Instantiate(template) as T;
            if (noticeDlg)
            {
                noticeDlg.name = objName;
                noticeDlg.transform.parent = rootTr;
                noticeDlg.transform.localPosition = new Vector3(0.0f, 0.0f, depth);
                noticeDlg.transform.localScale = Vector3.one;

                return noticeDlg;
            }
            else
            {
                Debug.LogError("Clone notice from template fail.");
                return null;
            }
        }
        else
        {
            Debug.LogError("The notice template is null.");
            return null;
        }
    }
}
