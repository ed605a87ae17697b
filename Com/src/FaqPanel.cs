/*
 * Shows the questionnaire one question at a time. initialize reads the row and packs its five
 * question slots into parallel arrays, so descs, chooses and maxChooses share an index; starting
 * then shows question 0. Each next click turns the checked toggles into one answer and either
 * shows the following question or, on the last one, sends every answer and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Org.ValvoLix.Roc;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Questionnaire of the triggered PlayerFaqConf row (settingMan.triggeredFaqId), opened by the
/// main interface's FAQ button: one question at a time with its choices, at most maxChoose of them
/// checked. The last question's button submits the answers in PlayerFaqRewardRequest.
/// </summary>
public sealed class FaqPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton nextBtn;
	public UILabel descLab;
	public UIGrid chooseGrid;
	public NGUIExtraToggle chooseTemplate;

	private PlayerFaqConf.Info info;
	private string[] descs;
	private string[] chooses;
	private int[] maxChooses;
	private int questionCount;
	private int questionIdx;
	private readonly List<NGUIExtraToggle> chooseTogs = new List<NGUIExtraToggle>();
	private readonly List<PlayerFaqAnswer> answers = new List<PlayerFaqAnswer>();

	protected override void initialize()
	{
		base.initialize();
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
		nextBtn.clickCallbacks.Add(onBtnNextClicked);

		info = Util.confMan.playerFaqConf.getInfoById(Util.settingMan.triggeredFaqId);
		descs = new string[] { info.desc1, info.desc2, info.desc3, info.desc4, info.desc5 };
		chooses = new string[] { info.chooses1, info.chooses2, info.chooses3, info.chooses4, info.chooses5 };
		maxChooses = new int[] { info.maxChoose1, info.maxChoose2, info.maxChoose3, info.maxChoose4, info.maxChoose5 };
		// The questions are the first ones up to an empty desc.
		while (questionCount < descs.Length && !string.IsNullOrEmpty(descs[questionCount]))
		{
			questionCount++;
		}
	}

	protected override void starting()
	{
		base.starting();
		showQuestion(0);
	}

	private void showQuestion(int idx)
	{
		// questionIdx is set first because onTogChooseChanged reads maxChooses at this index for
		// the toggles made below.
		questionIdx = idx;
		descLab.text = descs[idx];
		// The previous question's toggles are destroyed, so chooseTogs holds only the current
		// choices in display order, which onBtnNextClicked uses as bit positions.
		foreach (NGUIExtraToggle tog in chooseTogs)
		{
			Destroy(tog.gameObject);
		}
		chooseTogs.Clear();
		// Choices are split on '|', so "A|B|C" gives three toggles, indexes 0 to 2.
		foreach (string choose in chooses[idx].Split('|'))
		{
			NGUIExtraToggle tog = Instantiate(chooseTemplate) as NGUIExtraToggle;
			tog.gameObject.SetActive(true);
			tog.transform.parent = chooseGrid.transform;
			tog.transform.localScale = Vector3.one;
			tog.setText(choose);
			tog.stateChangeCallbacks.Add(onTogChooseChanged);
			chooseTogs.Add(tog);
		}
		chooseGrid.repositionNow = true;
		// Only the last question changes the button's label; earlier questions keep its existing
		// text.
		if (idx == questionCount - 1)
		{
			nextBtn.setText(Util._("faq:submit"));
		}
	}

	private void onTogChooseChanged(NGUIExtraControl sender, bool state)
	{
		// The count includes the toggle that was just turned on, so with maxChoose 2 a third check
		// counts 3 > 2 and is unchecked again.
		if (state && chooseTogs.FindAll((NGUIExtraToggle m) => m.uiToggle.value).Count > maxChooses[questionIdx])
		{
			(sender as NGUIExtraToggle).uiToggle.value = false;
			Util.nguiExtraMan.uiNotice.showNotice(Util._("faq:answer reached its limit"));
		}
	}

	private void onBtnNextClicked(NGUIExtraControl sender)
	{
		// One answer per question: choice i checked sets bit i.
		PlayerFaqAnswer answer = new PlayerFaqAnswer();
		for (int i = 0; i < chooseTogs.Count; i++)
		{
			if (chooseTogs[i].uiToggle.value)
			{
				// For example, checking choices 0 and 2 gives 1 | 4 = 5.
				answer.Answer = (sbyte)(answer.Answer | (1 << i));
			}
		}
		answers.Add(answer);
		// answers grows by one entry per click, so the request carries one answer per question, in
		// question order.
		if (questionIdx < questionCount - 1)
		{
			showQuestion(questionIdx + 1);
			return;
		}

		PlayerFaqRewardRequest request = new PlayerFaqRewardRequest();
		request.FaqCode = info.id;
		request.Answers = answers;
		Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PlayerFaqRewardRequest>());
		// Answered: the main interface's FAQ button goes away.
		Util.settingMan.triggeredFaqId = 0;
		Util.gameMan.mainPanel.iconPanel.updateFunc();
		Util.nguiExtraMan.destroyWidget(this);
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
}
