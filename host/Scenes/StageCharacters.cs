using UnityEngine;

namespace BeachFlags
{
	// The stage's prefabs: the eight runner models (Player2) under their manager, and the beach flag.
	public static class StageCharacters
	{
		// The models in ModelNum order (Model00..07).
		static readonly string[] ModelNames = {
			"Lisa", "Judy", "Cathy", "Natasha", "HongFa", "Alice", "Olga", "Salina",
		};

		// The manager with the eight model prefabs, and the light over the model (the catch demo turns it).
		public static GameObject Manager()
		{
			GameObject light = Layout.Object("Light");
			light.transform.localEulerAngles = new Vector3(50f, -30f, 0f);
			GameObject manager = Layout.Object("CharacterModelManager");
			CharacterModelManager models = Layout.Add<CharacterModelManager>(manager, "lightObj", light);
			for (int i = 0; i < ModelNames.Length; i++) {
				string num = i.ToString("D2");
				Layout.Set(models, "charaModel" + num, Engine.MakeAsset(Model(ModelNames[i], "pc" + num)));
			}
			return manager;
		}

		// The flag prefab: Player2 looks for "BeachFlag(Clone)" in the catching hand.
		public static GameObject Flag()
		{
			GameObject flag = Layout.Object("BeachFlag");
			flag.AddComponent<Flag>();
			return Engine.MakeAsset(flag);
		}

		// One runner: the model (hair, body with face, two hand poses, hip bone, left hand) under its
		// Animator, the menu, game, catch-demo and result cameras, its body and the trigger that others bump.
		static GameObject Model(string name, string pcName)
		{
			GameObject root = Layout.Object(name);

			GameObject model = Layout.Object(pcName, root);
			model.AddComponent<Animator>().runtimeAnimatorController = RunnerController.Controller;
			Layout.Object("hair", model).AddComponent<MeshRenderer>();
			GameObject body = Layout.Object("body", model);
			SkinnedMeshRenderer bodyRenderer = body.AddComponent<SkinnedMeshRenderer>();
			bodyRenderer.sharedMaterials = new Material[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
			Layout.Object("hand_00", model).AddComponent<MeshRenderer>();
			Layout.Inactive(Layout.Object("hand_01", model)).AddComponent<MeshRenderer>();
			GameObject hip = Layout.Object("koshi1", model);
			hip.transform.localPosition = new Vector3(0f, 0.9f, 0f);
			GameObject hand = Layout.Object("hand_L", hip);
			hand.transform.localPosition = new Vector3(-0.3f, 0.2f, 0.2f);

			GameObject menuCamera = Layout.Object("PlayerMenuCamera", root);
			menuCamera.transform.localPosition = new Vector3(0.5f, 1.2f, 3f);
			menuCamera.AddComponent<Camera>();
			GameObject gameCamera = Layout.Object("PlayerGameCamera", root);
			gameCamera.AddComponent<Camera>();
			Layout.Inactive(Layout.Object("PlayerDemoAnimCamera", root)).AddComponent<Camera>();
			GameObject resultCamera = Layout.Inactive(Layout.Object("PlayerResultCamera", root));
			resultCamera.AddComponent<Camera>();

			Layout.Add<CharacterController>(root,
				"m_Center", new Vector3(0f, 0.8f, 0f), "m_Radius", 0.4f, "m_Height", 1.6f);
			GameObject bump = Layout.Object("HitArea", root);
			bump.tag = "Player";
			Layout.Add<SphereCollider>(bump, "m_IsTrigger", true, "m_Center", new Vector3(0f, 0.8f, 0f), "m_Radius", 0.5f);

			Layout.Add<Player2>(root,
				"mStringPCNum", pcName,
				"modelObj", model,
				"faceRenderer", bodyRenderer,
				"leftHand", hand.transform,
				"mGameCamera", gameCamera,
				"mResultCameraObj", resultCamera,
				"mUseExcelData", true,
				// Speeds at which the run blends into dush_low, dush and dush_hight.
				"mDushMotionRate", new float[] { 0.3f, 0.6f, 0.9f, 1.2f },
				// The turn to the flags at the start: a well-timed one, a late one.
				"mStartDushRotate", new float[] { 180f, 150f },
				"mDemoCamera", new Player2.DemoAnimCamera[] { DemoCamera(1.5f), DemoCamera(1.2f) },
				"mResultCameraMove", new Player2.ResultCameraMove[] { ResultCamera(2.5f), ResultCamera(4f) });
			return root;
		}

		// Where the catch demo's camera looks from (beside and in front of the runner).
		static Player2.DemoAnimCamera DemoCamera(float side)
		{
			Player2.DemoAnimCamera camera = new Player2.DemoAnimCamera();
			camera.mDemoCameraPos = new Vector3(side, 1.2f, 3f);
			camera.mDemoCameraAngle = new Vector3(10f, 180f, 0f);
			return camera;
		}

		// The result camera's move towards the runner, in two seconds.
		static Player2.ResultCameraMove ResultCamera(float from)
		{
			Player2.MoveCamera move = new Player2.MoveCamera();
			move.StartPos = new Vector3(0f, 1.5f, from);
			move.StartAngle = new Vector3(10f, 180f, 0f);
			move.EndPos = new Vector3(0f, 1.2f, 2f);
			move.EndAngle = new Vector3(5f, 180f, 0f);
			move.MoveTime = 2f;
			Player2.ResultCameraMove camera = new Player2.ResultCameraMove();
			camera.move = new Player2.MoveCamera[] { move };
			return camera;
		}
	}
}
