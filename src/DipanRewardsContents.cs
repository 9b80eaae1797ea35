/*
 * Fills a reward row from an underscore-separated string. On click it parses the fourth field back
 * out of its label into the static rewardID and messages Reward three parents up.
 */
using UnityEngine;

public class DipanRewardsContents : MonoBehaviour {
    public UILabel[] labels;
    private string[] fields;
    public static int rewardID;
	void ShowReward (string str) {
        fields = str.Split('_');
        labels[0].text = fields[0];
		labels[1].text = fields[1];
        labels[2].text = "金钱："+fields[2];
		labels[3].text = fields[3]; 
	}
    private void Reward_Click()
    {
        rewardID = int.Parse(labels[3].text);
        transform.parent.parent.parent.SendMessage("Reward");
    }
}
