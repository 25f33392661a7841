/*
 * A tutorial dialogue menu that also listens for Dialogue.skipTutorial, which hides its contents
 * object. ResetBackgrounds puts all six player and enemy background layers back on the default
 * shader and hides them. SetUiTextureTransform then shows one layer at a chosen depth with a
 * chosen shader.
 */
using UnityEngine;
public class Tutorial : DialogueMenu {
	public UITexture p_front_bg;
	public UITexture p_mid_bg;
	public UITexture p_back_bg;
	public UITexture e_front_bg;
	public UITexture e_mid_bg;
	public UITexture e_back_bg;
	public Shader defaultShader;
	public Shader transparentShader;
	public GameObject contents;
	
	public override void RegisterThis (){
		base.RegisterThis ();
		Dialogue.skipTutorial += skipTutorial;
	}
	
	public override void UnregisterThis (){
		base.UnregisterThis ();
		Dialogue.skipTutorial -= skipTutorial;
	}
	
	public void skipTutorial(){
		if(contents != null){
			contents.SetActive(false);
		}
	}
	
	public void ResetBackgrounds(){
		p_front_bg.shader = defaultShader;
		p_mid_bg.shader = defaultShader;
		p_back_bg.shader = defaultShader;
		e_front_bg.shader = defaultShader;
		e_mid_bg.shader = defaultShader;
		e_back_bg.shader = defaultShader;
		
		p_front_bg.gameObject.SetActive(false);
		p_mid_bg.gameObject.SetActive(false);
		p_back_bg.gameObject.SetActive(false);
		e_front_bg.gameObject.SetActive(false);
		e_mid_bg.gameObject.SetActive(false);
		e_back_bg.gameObject.SetActive(false);
	}
	
	public void SetUiTextureTransform(UITexture uiTexture, float zPos, Shader shader){
		Vector3 pos = uiTexture.transform.localPosition;
		// Only z is replaced, so x and y stay as they were.
		pos.z = zPos;
		uiTexture.transform.localPosition = pos;
		uiTexture.shader = shader;
		uiTexture.gameObject.SetActive(true);
	}
}
