/*
 * Shows a floating text label that rises and fades, then destroys its own GameObject. SetInfo
 * finds the child label, sets its text and starts the animation through SetInfoType(0), which
 * picks a colour and a scale strength. While shown, Update moves the object up 1.8 units per
 * frame, pulses its scale and lowers the label alpha each frame until the alpha reaches zero.
 */
using XLua;


[Hotfix(HotfixFlag.Stateless)]
public class FightAwakeMessageView : UnityEngine.MonoBehaviour
{
	private UILabel MessageInfo;

	private bool isShow;

	/// <summary>
	/// Strength of the scale pulse in Update: 1 for the listed cases and 0 otherwise, where 0 keeps
	/// the scale at 1.
	/// </summary>
	private float m_scale;

    public void SetInfo(string txt)
    {
		MessageInfo = NGUITools.FindInChild<UILabel>(base.gameObject, "MessageInfo");
		MessageInfo.text = txt;
		isShow = true;
		SetInfoType(0);
	}

	public void SetInfoType(int times)
	{
		m_scale = 1f;
		switch (times)
		{
		case 2:
			MessageInfo.color = new UnityEngine.Color(0.101960786f, 0.7294118f, 0f);
			MessageInfo.fontSize = 20;
			break;
		case 4:
			MessageInfo.color = new UnityEngine.Color(0.101960786f, 0.85882354f, 0f);
			MessageInfo.fontSize = 24;
			break;
		case 5:
			MessageInfo.color = new UnityEngine.Color(0.101960786f, 0.85882354f, 0f);
			MessageInfo.fontSize = 26;
			break;
		case 10:
			MessageInfo.color = new UnityEngine.Color(0.101960786f, 0.85882354f, 0f);
			MessageInfo.fontSize = 30;
			break;
		default:
			MessageInfo.color = new UnityEngine.Color(0.09803922f, 0.6901961f, 0.003921569f);
			MessageInfo.fontSize = 16;
			m_scale = 0f;
			break;
		}
		MessageInfo.fontSize = 16;
	}

    float ap;
	public void Update()
	{
		if (isShow)
		{
			base.transform.localPosition = new UnityEngine.Vector3(base.transform.localPosition.x, base.transform.localPosition.y + 1.8f, base.transform.localPosition.z);
			float scale = 1f;
			ap += 0.07f;
			// ap grows by 0.07 per frame. With m_scale 1, ap 0.35 gives scale 1.35. From ap 0.56
			// the scale shrinks again (1.44), and from ap 1 it stays at 1.
			if (ap < 0.5f)
			{
				scale = 1f + ap * m_scale;
			}
			else
			{
				scale = 1f + (1f - ((ap > 1f) ? 1f : ap)) * m_scale;
			}
			base.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
			UILabel messageInfo = MessageInfo;
			// From alpha 1, a drop of 0.025 per frame reaches zero after 40 frames, which triggers
			// the Destroy below.
			messageInfo.alpha = messageInfo.alpha - 0.025f;
		}
		if (MessageInfo.alpha <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
