// The tutorial menus under the battle's dialogue UI: Tutorial0..Tutorial13, each waiting for its
// step (sequenceIndex) of its tutorial battle (dialogueTrigger, the mission's stage). Battle 1
// ("luzon1") is taught by Tutorial0..8 at steps 0..8, battle 2 ("luzon2") by Tutorial9..12 at steps
// 0..3, battle 3 ("luzon3") by Tutorial13 at step 0. Each menu has its contents (instruction text,
// Next button, collider blocks, pointing hand, curtain: the parts its class has), all hidden until it
// launches; a Skip button in the contents goes to the last menu of the battle. The six background
// layers are the dialogue UI's, shared by the menus.
using System.Linq;
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static readonly string[] TutorialStages = { "luzon1", "luzon2", "luzon3" };
	static readonly int[] TutorialsOfStage = { 9, 4, 1 };

	static partial void BuildTutorials(GameObject dialogueUi)
	{
		var layers = Obj("Layers", dialogueUi);
		UITexture[] bg = new[] { "p_front_bg", "p_mid_bg", "p_back_bg", "e_front_bg", "e_mid_bg", "e_back_bg" }.Select(n => Obj<UITexture>(n, layers, false)).ToArray();
		int id = 0;
		for (int stage = 0; stage < TutorialStages.Length; stage++)
		{
			GameObject last = null;
			for (int step = TutorialsOfStage[stage] - 1; step >= 0; step--)
			{
				var t = (Tutorial)Obj("Tutorial" + (id + step), dialogueUi).AddComponent(typeof(Tutorial).Assembly.GetType("Tutorial" + (id + step)));
				t.sequenceIndex = step;
				t.dialogueTrigger = TutorialStages[stage];
				BuildTutorial(t, bg, last = last ?? t.gameObject);
			}
			id += TutorialsOfStage[stage];
		}
	}

	/// <summary>The parts of one tutorial menu that its class has; skip is the battle's last menu.</summary>
	static void BuildTutorial(Tutorial t, UITexture[] bg, GameObject skip)
	{
		GameObject go = t.gameObject;
		t.p_front_bg = bg[0]; t.p_mid_bg = bg[1]; t.p_back_bg = bg[2];
		t.e_front_bg = bg[3]; t.e_mid_bg = bg[4]; t.e_back_bg = bg[5];
		t.defaultShader = Shader.Find("Unlit/Transparent Colored");
		t.transparentShader = Shader.Find("Unlit/Transparent");
		t.contents = Obj("Contents", go, false);
		if (Has(t, "instruction"))
		{
			Set(t, "instruction", Obj<UILabel>("Instruction", t.contents));
			Set(t, "button", Button("Next", t.contents, go, "NextInstruction"));
			Set(t, "skipButton", Button("Skip", t.contents, skip, "SkipTutorial").transform);
		}
		if (Has(t, "collider_blocks"))
			Set(t, "collider_blocks", new[] { "Top", "Bottom" }.Select(n => { var b = Obj("Block" + n, t.contents, false); b.AddComponent<BoxCollider>(); return b; }).ToArray());
		if (Has(t, "animated_hand"))
		{
			var hand = Obj<UISprite>("Hand", t.contents, false);
			hand.spriteName = "hand";
			Set(t, "animated_hand", hand.gameObject);
			Set(t, "animated_hand_from", new Vector3(0f, -200f, 0f));
			Set(t, "animated_hand_to", new Vector3(0f, -120f, 0f));
			Set(t, "animated_hand_fromScale", Vector3.one);
			Set(t, "animated_hand_toScale", new Vector3(0.8f, 0.8f, 1f));
		}
		if (Has(t, "curtain"))
		{
			var curtain = Obj<UISprite>("Curtain", t.contents, false);
			curtain.spriteName = "curtain";
			Set(t, "curtain", curtain.gameObject);
			Set(t, "curtain_from", new Color(0f, 0f, 0f, 0f));
			Set(t, "curtain_to", Color.black);
		}
		// The battle's parts that the menus rig, from the battle UI around the dialogue UI.
		GameObject ui = go.transform.parent.parent.gameObject;
		Set(t, "enemyAI", ui.GetComponentsInChildren<EnemyAIController>(true).FirstOrDefault());
		Set(t, "slot_machine", ui.GetComponentsInChildren<SlotMachineMinigame>(true).FirstOrDefault());
		Set(t, "battleStatsInfo", ui.GetComponentsInChildren<BattleStatsInfoController>(true).FirstOrDefault());
	}

	static bool Has(Tutorial t, string field) { return t.GetType().GetField(field) != null; }

	static void Set(Tutorial t, string field, object value) { t.GetType().GetField(field)?.SetValue(t, value); }
}
