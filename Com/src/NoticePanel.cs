/*
 * Downloads notice text from url with the publish id and a slash appended, then shows it in an
 * HTML widget. The download starts only at starting, and only when url is non-empty.
 */
using UnityEngine;
using System.Collections;
using MoeOfLegends;

public sealed class NoticePanel : NGUIExtraSubWidget
{
    public string url;
    public NGUIHTML noticeHtml;

	public NoticePanel()
	{
	}

    private IEnumerator getUrl()
    {
        WWW www = new WWW(url + Util.gameMan.publishId + "/");
        yield return www;
        var message = www.text;
        // Drops the first and last characters of the response and removes literal backslash-n
        // pairs: a response of "ab" wrapped in quotes yields ab.
        noticeHtml.html = message.Substring(1, message.Length - 2).Replace("\\n", string.Empty);
    }

    protected override void initialize()
    {
        base.initialize();
        if (noticeHtml == null) {
            noticeHtml = getChildControl<NGUIHTML>("html_message");
        }
    }

    protected override void starting()
    {
        base.starting();
        if (url.Length > 0) {
            StartCoroutine(getUrl());
        }
    }

    protected override void terminate()
    {
        base.terminate();
    }
}
