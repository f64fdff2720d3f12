/*
 * Fills one leaderboard row from an SDKScoreMsg: the name (or a placeholder markup string when the
 * name is empty), the score and the rank. Ranks 1 to 3 hide the numeric rank text and instead show
 * a medal image and icon taken from the parent BUIRankingPlayerScrollCom. With null data it hides
 * the name, rank text and image and clears the score. SetHighLight colours the background when the
 * given entry's name equals the displayed name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIRankingPlayerScrollItem : MonoBehaviour
{
	public Image PlayerIconImg;

	public Text PlayerNameTx;

	public Text PlayerScoreTx;

	public Text PlayerRankTx;

	public Image PlayerRankImg;

	public Image PlayerBackground;

	public Color NormalClr = Color.white;

	public Color HighLightClr = Color.gray;

	public void OnInit(BUIBaseComponent _ParentCom, object _Data)
	{
		if (_Data != null)
		{
			// Data of any other type leaves the row unchanged.
			if (_Data is SDKConection.SDKScoreMsg)
			{
				SDKConection.SDKScoreMsg sDKScoreMsg = _Data as SDKConection.SDKScoreMsg;
				if (null != PlayerNameTx)
				{
					if (string.IsNullOrEmpty(sDKScoreMsg.UserName))
					{
						PlayerNameTx.text = "<size=40>无排行成绩</size>";
					}
					else
					{
						PlayerNameTx.text = sDKScoreMsg.UserName;
					}
				}
				if (null != PlayerScoreTx)
				{
					PlayerScoreTx.text = sDKScoreMsg.UserScore.ToString();
				}
				if (null != PlayerRankTx)
				{
					// 0 < rank < 4 selects the top three; rank 0 or below is shown as a number,
					// the same as rank 4 or above.
					if (0 < sDKScoreMsg.UserRank && sDKScoreMsg.UserRank < 4)
					{
						PlayerRankTx.gameObject.SetActive(false);
					}
					else
					{
						PlayerRankTx.gameObject.SetActive(true);
						PlayerRankTx.text = sDKScoreMsg.UserRank.ToString();
					}
				}
				if (null != PlayerRankImg)
				{
					if (0 < sDKScoreMsg.UserRank && sDKScoreMsg.UserRank < 4)
					{
						if (null != _ParentCom)
						{
							PlayerRankImg.sprite = (_ParentCom as BUIRankingPlayerScrollCom).GetRankImgByRank(sDKScoreMsg.UserRank);
						}
						PlayerRankImg.gameObject.SetActive(true);
					}
					else
					{
						PlayerRankImg.gameObject.SetActive(false);
					}
				}
				// Only top-three ranks replace the icon; other ranks keep whatever sprite the row
				// already has.
				if (null != PlayerIconImg && 0 < sDKScoreMsg.UserRank && sDKScoreMsg.UserRank < 4)
				{
					if (null != _ParentCom)
					{
						PlayerIconImg.sprite = (_ParentCom as BUIRankingPlayerScrollCom).GetRankIconByRank(sDKScoreMsg.UserRank);
					}
				}
			}
		}
		else
		{
			if (null != PlayerNameTx)
			{
				PlayerNameTx.gameObject.SetActive(false);
			}
			if (null != PlayerScoreTx)
			{
				PlayerScoreTx.text = string.Empty;
			}
			if (null != PlayerRankTx)
			{
				PlayerRankTx.gameObject.SetActive(false);
			}
			if (null != PlayerRankImg)
			{
				PlayerRankImg.gameObject.SetActive(false);
			}
		}
	}

	public void SetHighLight(SDKConection.SDKScoreMsg tmpMsg)
	{
		if (!(null != PlayerBackground) || !(null != PlayerNameTx) || tmpMsg == null)
		{
			return;
		}
		// The match is on displayed text, so two players with the same name both highlight, and an
		// entry with an empty name never matches because the row shows the placeholder instead.
		if (tmpMsg.UserName == PlayerNameTx.text)
		{
			((Graphic)PlayerBackground).color = HighLightClr;
		}
		else
		{
			((Graphic)PlayerBackground).color = NormalClr;
		}
	}
}
