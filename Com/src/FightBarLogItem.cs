/*
 * Keeps a log of fight messages, each a clone of a label template or, when no label template is
 * assigned, of a button template, and ignores text that is already listed. The background is sized
 * for up to three rows. Each new entry can also be queued as a short popup preview. An EventFlow,
 * polled in Update, drains that queue in batches, fades the cloned previews in, stacks them and
 * slides them away. A ping/pong toggle, driven by the expand button, slides the log panel open or
 * closed and cancels running previews; start must be called for popups to run.
 */
using Fenbemex.ExMethod.Collection;
using System;
using System.Collections.Generic;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using UnityEngine;
using UnityEngine.Profiling;

public sealed class FightBarLogItem : NGUIExtraSubWidget
{
	/// <summary>
	/// One log entry; clickCallback and userData are only used when entries are buttons.
	/// </summary>
	public struct logInfoSct
	{
		public string content;
		public NGUIExtraControl.ClickCallback clickCallback;
		public object userData;
	}

	public UILabel txtLabTemplate;
	public NGUIExtraButton txtBtnTemplate;
	public UISprite previewBGSpr;//提示语背景
	public UILabel previewTxtLab;//提示语
	public GameObject logGO;
	public NGUIExtraButton logBtn;//展开按钮
	public UISprite bgSpr;//内容background
	public System.Action<bool> onClickUnfold;
	public Vector3 itemOriPos = new Vector3(0, 10);

	public List<UILabel> txtLabList = new List<UILabel>();
	public List<NGUIExtraButton> txtBtnList = new List<NGUIExtraButton>();

	private Fenbemex.Timer popupTimer;
	/// <summary>
	/// Pending preview texts; addInfoLog only enqueues while Count &lt;= 2, so at most three wait
	/// at once.
	/// </summary>
	private Queue<string> popupStrQueue = new Queue<string>();
	private EventFlow popupEf = new EventFlow();
	public Fenbemex.CondPingPong unfoldToggle = new Fenbemex.CondPingPong();
	/// <summary>
	/// True while an open/close slide tween runs; both toggle handlers refuse to switch while it is
	/// set.
	/// </summary>
	public bool aniToggleMark = false;
	private List<GoTween> tweenList = new List<GoTween>();//正在进行的动画链表
	/// <summary>
	/// Preview clones currently on screen, oldest first; trimmed back to three when a fourth
	/// arrives.
	/// </summary>
	private Queue<Tuple<UILabel, UISprite>> aniQueue = new Queue<Tuple<UILabel, UISprite>>();//正在进行动画的log队列
	private List<GameObject> goList = new List<GameObject>();//非log实例化的go的链表,单独存放
	private Vector3 templateOriPos; //txtlab模板初始位置
	public bool popupTxtToggle = true; //是否提示

	public bool isEmpty
	{
		get
		{
			return this.txtLabList.Count == 0 && this.txtBtnList.Count == 0;
		}
	}

	public void addInfoLog(string[] logArr)
	{
		for (var i = 0; i < logArr.Length; i++)
		{
			this.addInfoLog(logArr[i]);
		}
	}

	public void addInfoLog(string log)
	{
		var info = new logInfoSct();
		info.content = log;

		this.addInfoLog(info);
	}

	/// <summary>
	/// Label mode is chosen whenever txtLabTemplate is set. A duplicate text returns early, so it
	/// gets no popup and no relayout.
	/// </summary>
	public void addInfoLog(logInfoSct info)
	{
		if (this.txtLabTemplate != null)
		{
			if (this.txtLabList.Any(m => m.text == info.content))
			{
				return;
			}

			var prefab = UnityEngine.Object.Instantiate(this.txtLabTemplate) as UILabel;
			prefab.transform.Set(this.txtLabTemplate.transform);
			prefab.cachedGameObject.SetActive(true);
			prefab.text = info.content;

			// The child sprite is sized 15 above the label, e.g. a 40-high label gets a 55-high
			// sprite.
			var viewer = prefab.transform.FindAllChild<UISprite>();
			viewer.height = prefab.height + 15;
			this.txtLabList.Add(prefab);
		}
		else
		{
			if (this.txtBtnList.Any(m => m.textLab.text == info.content))
			{
				return;
			}

			var prefab = UnityEngine.Object.Instantiate(this.txtBtnTemplate) as NGUIExtraButton;
			prefab.transform.Set(this.txtBtnTemplate.transform);
			prefab.CachedGo.SetActive(true);
			prefab.textLab.text = info.content;
			prefab.UserData = info.userData;
			prefab.clickCallbacks.Clear();
			prefab.clickCallbacks.Add(info.clickCallback);
			this.txtBtnList.Add(prefab);
		}

		// From hero level 30 the queue is emptied after every entry, including this one, so no
		// popup plays. spr_mark is shown only for entries other than the two localized "did not"
		// effect texts.
		if (this.popupTxtToggle)
		{
			if (this.popupStrQueue.Count <= 2)
			{
				this.popupStrQueue.Enqueue(info.content);
			}

			UISprite lv30Mark = transform.FindAllChild<UISprite>("spr_mark");
			bool isClassSkillTag = false;
			if (info.content == Util._("Did not package effect") || info.content == Util._("Did not combo effect"))
			{
				isClassSkillTag = true;
			}

			if (!isClassSkillTag)
			{
				if (Util.gameMan.hero.level >= 30)
				{
					if (lv30Mark != null)
					{
						lv30Mark.cachedGameObject.SetActive(true);
					}
					this.popupStrQueue.Clear();
				}
				else
				{
					if (lv30Mark != null)
					{
						lv30Mark.cachedGameObject.SetActive(false);
					}
				}
			}
			else
			{
				if (lv30Mark != null)
				{
					lv30Mark.cachedGameObject.SetActive(false);
				}
				if (Util.gameMan.hero.level >= 30)
				{
					this.popupStrQueue.Clear();
				}
			}
		}

		this.resetLogPosition(false);
	}

	public void start()
	{
		this.popupEf.start();
	}

	/// <summary>
	/// Destroys all entries and preview clones, empties both queues and returns the toggle to its
	/// initial state.
	/// </summary>
	public void reset()
	{
		this.txtLabList.DestroyAndClear();
		this.txtBtnList.DestroyAndClear();

		this.resetLogPosition(false);
		this.popupStrQueue.Clear();
		this.aniQueue.Clear();
		this.goList.DestroyAndClear(m => m == null ? null : m.transform);

		this.aniToggleMark = false;
		this.unfoldToggle.reset();
	}

	/// <summary>
	/// Serialized references win; the named child lookups are only fallbacks, and logGO falls back
	/// to this widget's own object.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();

		if (this.previewBGSpr == null)
		{
			this.previewBGSpr = this.getChildControl<UISprite>("spr_preview_bg");
		}

		if (this.previewTxtLab == null)
		{
			this.previewTxtLab = this.getChildControl<UILabel>("lab_preview_txt");
		}

		if (this.logBtn == null)
		{
			this.logBtn = this.getChildControl<NGUIExtraButton>("btn_expand");
		}

		if (this.logGO == null)
		{
			this.logGO = this.gameObject;
		}

		if (this.bgSpr == null)
		{
			this.bgSpr = this.getChildControl<UISprite>("spr_bg");
		}

		this.popupTimer = new Fenbemex.Timer(1f, () => { return Time.time; });

		// Flow steps: wait for a queued text, drain the whole queue, wait for popupTimer, then
		// restart from the first step.
		this.popupEf.addEvent(null, () => { return this.popupStrQueue.Count > 0; });
		this.popupEf.addEvent(() =>
		{
			// imax is read once because each Dequeue shrinks Count.
			for (int i = 0, imax = this.popupStrQueue.Count; i < imax; i++)
			{
				var index = i;
				this.previewTxtLab.text = this.popupStrQueue.Dequeue();
				this.previewTxtLab.alpha = 0;
				// Each text is written into the hidden preview label at alpha 0 and cloned there;
				// clones go to goList so every teardown path can destroy them.
				this.previewTxtLab.transform.Set().SetLocalPY(this.bgSpr.GetGlobalH() - 200);
				this.previewBGSpr.alpha = 0;
				var clone = UnityEngine.Object.Instantiate(this.previewTxtLab.cachedGameObject) as GameObject;
				clone.transform.Set(this.previewTxtLab.cachedTransform);
				this.goList.Add(clone);

				// Clones appear 0.8 s apart, e.g. three texts start at 0, 0.8 and 1.6 s.
				this.DelayInvoke(() =>
				{
					// Does nothing unless unfoldToggle.IsPingState is true.
					if (!this.unfoldToggle.IsPingState)
					{
						return;
					}

					var lab = clone;

					if (lab == null)
					{
						return;
					}

					var txtLab = lab.GetComponent<UILabel>();
					var bgSpr = lab.GetComponentInChildren<UISprite>();

					tweenList.Add(Go.to(txtLab, 0.1f, new GoTweenConfig().floatProp("alpha", 1f)));
					tweenList.Add(Go.to(bgSpr, 0.1f, new GoTweenConfig().floatProp("alpha", 0.8f)));
					// Target Y is bgH - min(2, shown)*85 - 3, so the first three clones land at
					// bgH-3, bgH-88 and bgH-173.
					tweenList.Add(Go.to(txtLab.transform, 0.5f, new GoTweenConfig().localPosition(txtLab.transform.localPosition.Set().SetY(this.bgSpr.GetGlobalH() - Math.Min(2, aniQueue.Count) * 85 - 3))));

					aniQueue.Enqueue(new Tuple<UILabel, UISprite>(txtLab, bgSpr));

					// On a fourth clone, tweens other than the three just added are destroyed.
					// Items 1 to 3 move to bgH, bgH-85 and bgH-170, and the oldest slides to Y 120
					// while fading out.
					if (aniQueue.Count > 3)
					{
						tweenList.Take(tweenList.Count - 3).ForEach(m => m.destroy());
						var itemArr = aniQueue.ToArray();
						var oriPos = Vector3.zero;

						for (int n = 1; n < 4; n++)
						{
							oriPos = itemArr[n].Item1.transform.localPosition;
							var pos = oriPos.Set().SetY(this.bgSpr.GetGlobalH() - (n - 1) * 85);

							this.tweenList.Add(Go.to(itemArr[n].Item1.transform, 0.5f, new GoTweenConfig().localPosition(pos)));
						}

						var prevLog = aniQueue.Dequeue();
						oriPos = prevLog.Item1.transform.localPosition;

						this.tweenList.Add(Go.to(prevLog.Item1.transform, 1f, new GoTweenConfig().localPosition(oriPos.Set().SetY(120))));
						this.tweenList.Add(Go.to(prevLog.Item1, 0.5f, new GoTweenConfig().floatProp("alpha", 0)));
						this.tweenList.Add(Go.to(prevLog.Item2, 0.5f, new GoTweenConfig().floatProp("alpha", 0)));
					}
				}, 0.8f * index);

				// Runs 2 s after the last clone's delay, e.g. 3.6 s for three texts. Every
				// remaining clone slides to Y 120 over 3 s and fades in 0.5 s. When one finishes
				// sliding, all tweens and clones are torn down.
				this.DelayInvoke(() =>
				{
					if (!this.unfoldToggle.IsPingState)
					{
						return;
					}
					this.tweenList.ForEach(m => m.destroy());

					foreach (var it in aniQueue)
					{
						if (it.Item1 == null || it.Item2 == null)
						{
							continue;
						}
						var pos = it.Item1.transform.localPosition;
						tweenList.Add(
							Go.to(it.Item1.transform, 3f, new GoTweenConfig().localPosition(pos.Set().SetY(120)).onComplete(
								c =>
								{
									this.tweenList.ForEach(m => m.destroy());
									goList.DestroyAndClear(m => m == null ? null : m.transform);
									aniQueue.Clear();
								}
							)));
						tweenList.Add(Go.to(it.Item1, 0.5f, new GoTweenConfig().floatProp("alpha", 0)));
						tweenList.Add(Go.to(it.Item2, 0.5f, new GoTweenConfig().floatProp("alpha", 0)));
					}


				}, 0.8f * (imax - 1) + 2);
			}

			// Holds the flow 0.7 s before it loops to take the next batch.
			this.popupTimer.resetAndStart(0.7f);
		});
		this.popupEf.addEvent(null, () => { return this.popupTimer.isTriggered; });
		this.popupEf.addEvent(() => { this.popupEf.resetAndStart(); });

		// Unfolding stops this behaviour's coroutines, resets the popup flow and removes every
		// preview. It then springs the panel to Y 0 over 1 s; returning false refuses the switch
		// while a slide runs.
		this.unfoldToggle.onPing = () =>
		{
			if (this.aniToggleMark)
			{
				return false;
			}

			if (this.onClickUnfold != null)
			{
				this.onClickUnfold(true);
			}
			base.StopAllCoroutines();
			this.popupEf.reset();

			//删除动画中的文字模型
			tweenList.ForEach(m => m.destroy());
			goList.DestroyAndClear(m => m == null ? null : m.transform);
			aniQueue.Clear();

			Go.to(this.logGO.transform, 1f, new GoTweenConfig().localPosition(
					this.logGO.transform.localPosition.Set().SetY(0)).setEaseType(GoEaseType.ElasticOut).onComplete((c) =>
					{
						this.aniToggleMark = false;
					}));
			this.aniToggleMark = true;
			return true;
		};
		// Folding slides the panel back to bg Y + bg height + 15, the same resting Y
		// resetLogPosition uses.
		this.unfoldToggle.onPong = () =>
		{
			if (this.aniToggleMark)
			{
				return false;
			}

			if (this.onClickUnfold != null)
			{
				this.onClickUnfold(false);
			}
			Go.to(this.logGO.transform, 0.8f, new GoTweenConfig().localPosition(
					this.logGO.transform.localPosition.Set().SetY(this.bgSpr.transform.localPosition.y + this.bgSpr.height + 15)).setEaseType(GoEaseType.ExpoOut).onComplete((c) =>
					{
						this.aniToggleMark = false;
					}));
			this.aniToggleMark = true;

			return true;
		};

		// Templates stay hidden so only the clones are visible.
		if (this.txtBtnTemplate != null)
		{
			this.txtBtnTemplate.CachedGo.SetActive(false);
		}
		if (this.txtLabTemplate != null)
		{
			this.txtLabTemplate.cachedGameObject.SetActive(false);
		}

		// One of the two templates must be assigned; the label template is read when there is no
		// button template.
		if (this.txtBtnTemplate == null)
		{
			this.templateOriPos = this.txtLabTemplate.cachedTransform.localPosition;
		}
		else
		{
			this.templateOriPos = this.txtBtnTemplate.CachedTr.localPosition;
		}

		this.logBtn.clickCallbacks.Add(this.onBtnToggleClicked);

	}

	/// <summary>
	/// The popup flow and its timer advance only through these per-frame calls.
	/// </summary>
	private void Update()
	{
		this.popupEf.update();
		this.popupTimer.update();
	}

	/// <summary>
	/// Label mode sizes the background at 85 per row minus 20 for up to three rows, e.g. 5 entries
	/// give 235. Button mode uses 100 per row, e.g. 2 buttons give 180. The panel ends up in its
	/// folded position unless unfold is true.
	/// </summary>
	public void resetLogPosition(bool unfold = false)
	{
		if (this.txtLabTemplate != null)
		{
			this.bgSpr.height = 85 * Math.Min(3, this.txtLabList.Count) - 20;
			this.logBtn.transform.Set().SetLocalPY(this.bgSpr.transform.localPosition.y - this.bgSpr.height - 2);
			this.previewTxtLab.transform.Set().SetLocalPY(this.bgSpr.GetGlobalH() - 1);
			this.logGO.transform.Set().SetLocalPY(this.bgSpr.transform.localPosition.y + this.bgSpr.height + 15);
			// After a fixed 85 step, the labels are laid out again in one column, each stepping
			// down by its bg_spr1 height plus 2.
			this.txtLabList.PositionGridVSort(new Vector2(this.templateOriPos.x, 10), 10, -85);
			var sortInfo = new GridSortOperation<UILabel>()
			{
				hOrVAxis = 1,
				oriPos = new Vector2(0, 10),
				otherSideNum = 1,
				otherSpacingCond = (curr, next) => { int h = curr.transform.FindAllChild<UISprite>("bg_spr1").height; return new Vector2(0, -(h + 2)); }
			};
			this.txtLabList.PositionGridSort(sortInfo);
		}
		else
		{
			this.bgSpr.height = 100 * Math.Min(3, this.txtBtnList.Count) - 20;
			this.logBtn.transform.Set().SetLocalPY(this.bgSpr.transform.localPosition.y - this.bgSpr.height - 2);
			this.previewTxtLab.transform.Set().SetLocalPY(this.bgSpr.GetGlobalH() - 1);
			this.logGO.transform.Set().SetLocalPY(this.bgSpr.transform.localPosition.y + this.bgSpr.height + 15);
			this.txtBtnList.PositionGridVSort(new Vector2(0, 10), 10, -85);
		}

		if (unfold == true)
			this.logGO.transform.Set().SetLocalPY(0);

	}

	/// <summary>
	/// Switches the toggle and hides the level-30 mark.
	/// </summary>
	private void onBtnToggleClicked(NGUIExtraControl sender)
	{
		this.unfoldToggle.call(true);
		var mark = transform.FindAllChild<UISprite>("spr_mark");
		if (mark != null)
		{
			mark.cachedGameObject.SetActive(false);
		}
	}
}
