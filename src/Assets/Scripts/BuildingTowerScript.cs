/*
 * Animates a building panel in and out: show fades the whole panel in and drops its top-right
 * title into place, while hide slides the title up and a "GameObject" child off to the right. Init
 * must run first, because show and hide both use the cached title transform.
 */
using UnityEngine;

public class BuildingTowerScript : UIBass {
	Transform title;
	public void Init()
	{
		// Caches the "RightTop" child; show and hide would fail on a null title if this had not
		// run.
		title = transform.FindChild("RightTop");
	}
	
	public override void show ()
	{
		base.show ();
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
        tweenAlpha.from = 0;
		tweenAlpha.to = 1;
		tweenAlpha.duration = 0.2f;
		// The title is set to its resting spot and MoveFrom starts it at y 90, so after a 0.2 s
		// delay it springs down to y -10 while the panel alpha fades from 0 to 1 over 0.2 s.
		title.localPosition = new Vector3(30,-10,0);
		iTween.MoveFrom(title.gameObject,
		                iTween.Hash("y", 90,
		            "islocal",true,
					"easetype", iTween.EaseType.spring,
					"time", 0.2f,
			"delay", 0.2f));
	}
	
	public void Update()
	{
				
		// Runs every frame while the component is enabled, passing this panel to
		// gameGlobal.ExitToMainPage.
		gameGlobal.ExitToMainPage(this);
	}
	/// <summary>
	/// 没有动画加动画
	/// </summary>
	public override void hide ()
	{
		// The base hide is not called here; it runs only when this tween finishes and iTween calls
		// the "Hide" method below.
		iTween.MoveTo(title.gameObject,
		            iTween.Hash(
						"y", 100f,
			"islocal",true,
					"time", 0.2f,
					"easetype", iTween.EaseType.linear,
					"oncompletetarget",gameObject,
					"oncomplete","Hide"));
		iTween.MoveTo(transform.FindChild("GameObject").gameObject,
		            iTween.Hash("x", 900,
			"islocal",true,
					"time", 0.2f,
			"easetype", iTween.EaseType.linear));
	}
	/// <summary>
	/// iTween finds this method by the name given in "oncomplete", so renaming it stops the panel
	/// from ever being hidden.
	/// </summary>
	public void Hide()
	{
		base.hide();
	}
}
