/*
 * Validates an account registration form and sends it to the server. SureClick disables the submit
 * collider, then runs ShowMess, PassWord1 and PassWord2, which read the three input labels and set
 * static pass flags. The form is sent, with zhuShow awaiting the result, only when all three pass
 * and the passwords match. Each validator writes its own hint label and re-enables the collider on
 * failure, so the button stays disabled only once a request is sent, until zhuShow gets result 0.
 */
using UnityEngine;

public class ZhuCeZhanHao : MonoBehaviour
{
	public UILabel[] Label_;

	private string Zhaohao;

	private string Mima1;

	private string Mima2;

	/// <summary>
	/// Static, so every instance shares the pass flags; each validator resets its own flag to false
	/// before checking.
	/// </summary>
	private static bool ZhaohaoFlag;

	private static bool Mima1Flag;

	private static bool Mima2Flag;

	public GameObject ZhuChe;

	private void OnEnable()
	{
		// Labels 0 to 2 are the account, password and repeat inputs, and 3 to 5 their hints; each
		// showing of the form clears the inputs and restores the hints.
		this.Label_[0].text = string.Empty;
		this.Label_[1].text = string.Empty;
		this.Label_[2].text = string.Empty;
		this.Label_[3].text = "3-20个字符,由字母或数字组成";
		this.Label_[4].text = "长度6-20个字符";
		this.Label_[5].text = "重复上面输入的密码!";
		this.ZhuChe.collider.enabled = true;
	}

	private void SureClick()
	{
		this.ZhuChe.collider.enabled = false;
		this.ShowMess();
		this.PassWord1();
		this.PassWord2();
		Debug.LogError("    ;;;MMima1Flagg;;;          " + ZhuCeZhanHao.Mima1Flag + "    ;;;Mima2Flagag;;;  " + ZhuCeZhanHao.Mima2Flag + "       :';ZhaohaoFlag';'    " + ZhuCeZhanHao.ZhaohaoFlag);
		// The account result gates sending: with a bad account the password hints below are still
		// updated, but nothing is sent.
		if (ZhuCeZhanHao.ZhaohaoFlag)
		{
			this.Label_[3].text = "账号输入正确";
			if (ZhuCeZhanHao.Mima1Flag && ZhuCeZhanHao.Mima2Flag)
			{
				// A mismatch clears both password inputs but keeps the account name.
				if (this.Mima1 != this.Mima2)
				{
					this.Label_[5].text = "密码必须一致";
					this.ZhuChe.collider.enabled = true;
					this.Label_[1].text = string.Empty;
					this.Label_[2].text = string.Empty;
				}
				else
				{
					this.Label_[5].text = "密码输入正确";
					SocketSend.SendMSG4_ZhuCe(this.Zhaohao, this.Mima1);
					this.StartCoroutine(ShuJuQingQiu.QingQiu(base.gameObject, "zhuShow"));
				}
			}
		}
		// These run whatever the account result, so password hints update even when the account
		// fails; with a valid account they rewrite the text set above.
		if (ZhuCeZhanHao.Mima1Flag)
		{
			this.Label_[4].text = "密码输入正确";
		}
		if (ZhuCeZhanHao.Mima1Flag && ZhuCeZhanHao.Mima2Flag)
		{
			if (this.Mima1 != this.Mima2)
			{
				this.Label_[5].text = "密码必须一致";
				this.ZhuChe.collider.enabled = true;
			}
			else
			{
				this.Label_[5].text = "密码输入正确";
			}
		}
	}

	private void zhuShow()
	{
		Debug.LogError("             eeeeeeeeeee ");
		// Result 0 means the name is taken: the form reopens with the account kept and the
		// passwords cleared. Result 1 opens a confirm dialog that calls backUp on this object. Any
		// other value leaves the button disabled.
		if (SocketReceive.zhuceresult == 0)
		{
			this.ZhuChe.collider.enabled = true;
			this.Label_[1].text = string.Empty;
			this.Label_[2].text = string.Empty;
			this.Label_[3].text = "[FF0000]用户名已存在";
			this.Label_[4].text = "长度6-20个字符";
			this.Label_[5].text = "重复上面输入的密码!";
		}
		if (SocketReceive.zhuceresult == 1)
		{
			this.Label_[3].text = "注册成功";
			PopupPanel.AskSure(null, "backUp", "注册成功!!!", base.gameObject, true);
		}
	}

	private void Return_Click()
	{
		// Asks the parent to run the method named in DiPanControl.FunName, passing the login
		// panel's name.
		base.transform.parent.SendMessage(DiPanControl.FunName, "Panel_DengLu");
	}

	private void ShowMess()
	{
		ZhuCeZhanHao.ZhaohaoFlag = false;
		this.Zhaohao = this.Label_[0].text.ToString();
		// The account must be 3 to 20 characters. After the three checks above, the final else-if
		// is always true.
		if (this.Zhaohao.Length == 0)
		{
			this.Label_[3].text = "[FF0000]账号不能为空";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Zhaohao.Length < 3)
		{
			this.Label_[3].text = "[FF0000]账号不能小于3个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Zhaohao.Length > 20)
		{
			this.Label_[3].text = "[FF0000]账号不能超过20个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Zhaohao.Length >= 3 && this.Zhaohao.Length <= 20)
		{
			foreach (char c in this.Zhaohao)
			{
				// Accepts only ASCII 0–9 (48–57), A–Z (65–90) and a–z (97–122), so any other
				// character, including non-ASCII ones, fails. The flag ends true only if every
				// character passes: "ab1" passes, while "ab_1" stops at the underscore.
				if (c >= 48 && c <= 57)
				{
					ZhuCeZhanHao.ZhaohaoFlag = true;
				}
				else if (c >= 65 && c <= 90)
				{
					ZhuCeZhanHao.ZhaohaoFlag = true;
				}
				else if (c >= 97 && c <= 122)
				{
					ZhuCeZhanHao.ZhaohaoFlag = true;
				}
				else
				{
					ZhuCeZhanHao.ZhaohaoFlag = false;
					this.Label_[3].text = "[FF0000]账号必须由字母或数字组成";
					this.ZhuChe.collider.enabled = true;
					break;
				}
			}
		}
	}

	private void backUp()
	{
		// Remembers the new account name and drops any stored password before returning to the
		// login panel.
		PlayerPrefs.SetString("username", this.Zhaohao);
		PlayerPrefs.DeleteKey("pwd");
		base.transform.parent.SendMessage(DiPanControl.FunName, "Panel_DengLu");
		Debug.LogError("Panel_DengLuPanel_DengLuPanel_DengLu222 ");
	}

	private void PassWord1()
	{
		ZhuCeZhanHao.Mima1Flag = false;
		this.Mima1 = this.Label_[1].text.ToString();
		// Same character rules as the account, but 6 to 20 characters, with hints in label 4.
		if (this.Mima1.Length == 0)
		{
			this.Label_[4].text = "[FF0000]密码不能为空";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima1.Length < 6)
		{
			this.Label_[4].text = "[FF0000]密码不能小于6个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima1.Length > 20)
		{
			this.Label_[4].text = "[FF0000]密码不能超过20个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima1.Length >= 6 && this.Mima1.Length <= 20)
		{
			foreach (char c in this.Mima1)
			{
				if (c >= 48 && c <= 57)
				{
					ZhuCeZhanHao.Mima1Flag = true;
				}
				else if (c >= 65 && c <= 90)
				{
					ZhuCeZhanHao.Mima1Flag = true;
				}
				else if (c >= 97 && c <= 122)
				{
					ZhuCeZhanHao.Mima1Flag = true;
				}
				else
				{
					ZhuCeZhanHao.Mima1Flag = false;
					this.Label_[4].text = "[FF0000]密码必须由字母或数字组成";
					this.ZhuChe.collider.enabled = true;
					break;
				}
			}
		}
	}

	private void PassWord2()
	{
		ZhuCeZhanHao.Mima2Flag = false;
		this.Mima2 = this.Label_[2].text.ToString();
		// Checks the repeat input on its own; SureClick tests whether it equals the first
		// password.
		if (this.Mima2.Length == 0)
		{
			this.Label_[5].text = "[FF0000]密码不能为空";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima2.Length < 6)
		{
			this.Label_[5].text = "[FF0000]密码不能小于6个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima2.Length > 20)
		{
			this.Label_[5].text = "[FF0000]密码不能超过20个字符";
			this.ZhuChe.collider.enabled = true;
		}
		else if (this.Mima2.Length >= 6 && this.Mima2.Length <= 20)
		{
			foreach (char c in this.Mima2)
			{
				if (c >= 48 && c <= 57)
				{
					ZhuCeZhanHao.Mima2Flag = true;
				}
				else if (c >= 65 && c <= 90)
				{
					ZhuCeZhanHao.Mima2Flag = true;
				}
				else if (c >= 97 && c <= 122)
				{
					ZhuCeZhanHao.Mima2Flag = true;
				}
				else
				{
					ZhuCeZhanHao.Mima2Flag = false;
					this.Label_[5].text = "[FF0000]密码必须由字母或数字组成";
					this.ZhuChe.collider.enabled = true;
					break;
				}
			}
		}
	}
}
