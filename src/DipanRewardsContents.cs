using UnityEngine;

public class DipanRewardsContents : MonoBehaviour {
    public UILabel[] labels;
    private string[] str2;
    public static int rewardID;
	void ShowReward (string str) {
        str2 = str.Split('_');
        labels[0].text = str2[0];
		labels[1].text = str2[1];
        labels[2].text = "金钱："+str2[2];
		labels[3].text = str2[3]; 
	}
    private void Reward_Click()
    {
        rewardID = int.Parse(labels[3].text);
        transform.parent.parent.parent.SendMessage("Reward");
    }
}
