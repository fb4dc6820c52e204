/*
 * Tints a tab icon white when chosen and gray otherwise.
 */
using UnityEngine;

public class SmallTabItem : MonoBehaviour 
{
	public UISprite m_SpIcon;
	
	public void SetColor(bool IsChoose)
	{
		if(IsChoose == true)
		{
			m_SpIcon.color = Color.white;
		}
		else
		{
			m_SpIcon.color = Color.gray;
		}
	}
}
