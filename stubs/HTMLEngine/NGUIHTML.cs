// Stand-in for HTMLEngine's NGUI renderer (NGUIHTML) and the two HTMLEngine types that the tree's
// HTMLEngine/Enums.cs names. The html is shown as plain text through a UILabel: tags are dropped,
// <br> and </p> become line breaks and entities are decoded (&nbsp; a plain space). Each link
// <a href='…'>text</a> is also a tappable child "link_<n>": a label with its text, a collider and
// the game's NGUILinkText holding the href.
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class NGUIHTML : MonoBehaviour
{
	string htmlText;
	UILabel label;

	public string html
	{
		get { return htmlText; }
		set { htmlText = value; show(); }
	}

	void Start() { if (htmlText != null) show(); }

	/// <summary>The label on this object or below it; one is added on a child if there is none.</summary>
	void show()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label == null)
		{
			var go = new GameObject("html_text");
			go.layer = gameObject.layer;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
			label = go.AddComponent<UILabel>();
		}
		label.text = toText(htmlText);
		showLinks();
	}

	readonly List<GameObject> links = new List<GameObject>();

	void showLinks()
	{
		MatchCollection found = Regex.Matches(htmlText ?? string.Empty, @"<a\s[^>]*href\s*=\s*(?:'([^']*)'|""([^""]*)"")[^>]*>(.*?)</a\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		for (int i = 0; i < found.Count; i++)
		{
			if (i == links.Count)
			{
				var go = new GameObject("link_" + i);
				go.layer = gameObject.layer;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0, 0, 0);
				go.transform.localScale = new Vector3(1, 1, 1);
				go.AddComponent<UILabel>();
				go.AddComponent<BoxCollider>();
				go.AddComponent("NGUILinkText");
				links.Add(go);
			}
			Match m = found[i];
			string href = WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			links[i].SetActive(true);
			links[i].GetComponent<UILabel>().text = toText(m.Groups[3].Value);
			Component link = links[i].GetComponent("NGUILinkText");
			if (link != null) link.GetType().GetField("linkText").SetValue(link, href);
		}
		for (int i = found.Count; i < links.Count; i++) links[i].SetActive(false);
	}

	internal static string toText(string html)
	{
		if (string.IsNullOrEmpty(html)) return string.Empty;
		// Source line breaks are white space, as in a browser; only the tags break lines.
		string s = Regex.Replace(html, @"\s+", " ");
		s = Regex.Replace(s, @"<\s*br\s*/?\s*>|<\s*/\s*p\s*>", "\n", RegexOptions.IgnoreCase);
		s = Regex.Replace(s, @"<[^>]*>", string.Empty);
		s = Regex.Replace(s, @" *\n *", "\n");
		return WebUtility.HtmlDecode(s).Replace('\u00a0', ' ').Trim(' ', '\n');
	}
}

namespace HTMLEngine
{
	/// <summary>Base of HTMLEngine's pooled objects; named by Enums.cs's ObjectPoolHandler.</summary>
	public abstract class PoolableObject { }
}

namespace HTMLEngine.Core
{
	/// <summary>HTMLEngine's markup reader; named by Enums.cs's ReaderDelegate.</summary>
	public class Reader { }
}
