/*
 * Hides the tutorial panel and clears its texts when it loads. It then parents the panel to the
 * main camera so the panel moves with the view until a popup shows it.
 */
using UnityEngine;
using System;

[Serializable]
	
public class TutorialPopUpScreen : MonoBehaviour
{
	public TextMesh TitleText;
	public TextMesh DescriptionText1;
	public TextMesh DescriptionText2;
	public GameObject TutorialBG;
	public GameObject TutorialBGTop;
	public GameObject TutorialBGBottom;
	
	public void Awake ()
	{
		renderer.enabled = false;
		TutorialBG.renderer.enabled = false;
		TutorialBGTop.renderer.enabled = false;
		TutorialBGBottom.renderer.enabled = false;
		TitleText.text = String.Empty;
		DescriptionText1.text = String.Empty;
		DescriptionText2.text = String.Empty;
	}
	
	public void Start ()
	{
		transform.parent = Camera.main.transform;
	}
}
