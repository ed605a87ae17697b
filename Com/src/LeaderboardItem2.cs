/*
 * Fills one leaderboard row from a LeaderboardInfo and a zero-based rank, picking the shown stat
 * by board type. setup must run before a click reports anything. Select and UnSelect only restyle
 * the row, so the caller tracks which row is highlighted.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class LeaderboardItem2 : NGUIExtraSubWidget
{
    public UILabel rankingLab;
    public UISprite rankingSpr;
    public UILabel nameLab;
    public UISprite nameBackgroundSpr;
    public UILabel valueLab;
    public UILabel rankingTitleLab;

    public void setup(LeaderboardInfo info, int rank, int boardTypeIndex, bool isShowTitle, System.Action<LeaderboardInfo, int> OnClickCallBack)
    {
        nameLab.text = info.Name;
        // Board type 0 shows Cs and 2 shows Level. Any other type shows the absolute Value, so
        // -350 displays as 350.
        if (boardTypeIndex == 0)
        {
            valueLab.text = "" + info.Cs;
        }
        else if (boardTypeIndex == 2)
        {
            valueLab.text = "" + info.Level;
        }
        else
        {
            valueLab.text = "" + System.Math.Abs(info.Value);
        }


        // Ranks are zero-based, so ranks 0 to 2 are the top three that get a title and a medal
        // sprite. The name is raised to make room for the title.
        if (isShowTitle && rank < 3)
        {
            nameLab.transform.localPosition = new Vector3(0, 14);
            rankingTitleLab.text = "" + LeaderboardPanel2.RANK_TITLE_NAME[boardTypeIndex, rank];
            rankingTitleLab.cachedGameObject.SetActive(true);
        }
        else
        {
            nameLab.transform.localPosition = Vector3.zero;
            rankingTitleLab.cachedGameObject.SetActive(false);
        }


        if (rank < 3)
        {
            rankingSpr.spriteName = LeaderboardPanel2.RANK_TITLE_BLACK[rank];
            rankingSpr.cachedGameObject.SetActive(true);
            rankingLab.text = "";
        }
        else
        {
            // Rank 3 displays as "4".
            rankingLab.text = "" + (rank + 1);
            rankingSpr.cachedGameObject.SetActive(false);
        }


        var button = GetComponent<NGUIExtraIconButton>();
        // Clearing first keeps a reused row from also firing callbacks added by earlier setup
        // calls.
        button.clickCallbacks.Clear();
        button.clickCallbacks.Add((NGUIExtraControl sender) =>
            {
                OnClickCallBack.Invoke(info, rank);
                return;
            });
    }

    internal void UnSelect()
    {
        var button = GetComponent<NGUIExtraIconButton>();

        button.showFrame(false);
        nameBackgroundSpr.color = Color.white;
    }

    internal void Select()
    {
        var button = GetComponent<NGUIExtraIconButton>();

        button.showFrame(true);
        nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
    }
}
