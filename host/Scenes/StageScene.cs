using UnityEngine;

namespace BeachFlags
{
	// The stage scenes "Standard00".."Standard15" and "FlagHunt00".."FlagHunt07": one beach layout.
	// Each Unity scene holds the inspector values of its course: length, rounds, flag points and
	// obstacles follow the stage's mission data (Data/Mission/<scene name>).
	public static class StageScene
	{
		// Stages per cup, as Game counts them.
		public const int StandardStages = 16;
		public const int FlagHuntStages = 8;
		// Runners at most (the player and three opponents).
		public const int Runners = 4;
		// Distance from the start line to the flags (Short "20m", Long "50m").
		public const float ShortLength = 20f;
		const float LongLength = 50f;
		// Runners lie this far apart on the start line, their heads away from the flags.
		const float StartSpacing = 2f;
		const float StartAngle = 180f;
		// The sand: runners leaving it are pushed back ("course out").
		public const float GroundHalfWidth = 8f;

		public static void Build(string name)
		{
			Course course = new Course(name);

			Layout.GuiCamera();

			BuildField(course);

			StageCharacters.Manager();

			GameObject flag = StageCharacters.Flag();
			Layout.Add<FlagManager>(Layout.Object("FlagManager"), "FlagModel", flag);

			Layout.Add<BeachGameBase>(Layout.Object("BeachGameBase"),
				"mCupType", course.Cup,
				"mStageNum", course.Rounds,
				"mStagePosData", StagePosData(course),
				"mFlagModel", flag,
				"mFlagPointData", FlagPointData(course));

			GameObject demo = BuildDemoCamera(course);

			StageGUI.Build(demo.GetComponent<GameDemoCamera>());

			Layout.Add<NPCAIManager>(Layout.Object("NPCAIManager"), "LookTargetTime", 0.3f);
		}

		// The beach: sand on layer "Ground"; sand castles and rocks where the course has obstacles.
		static void BuildField(Course course)
		{
			GameObject stage = Layout.Object("Stage");
			GameObject ground = Layout.Object("Ground", stage);
			ground.layer = LayerMask.NameToLayer("Ground");
			float far = course.FieldLength + 8f;
			Layout.Add<BoxCollider>(ground,
				"m_Center", new Vector3(0f, -0.5f, (far - 5f) * 0.5f),
				"m_Size", new Vector3(GroundHalfWidth * 2f, 1f, far + 5f));

			// The sea beside the beach, its waves scrolling.
			GameObject sea = Layout.Object("Sea", stage);
			sea.transform.localPosition = new Vector3(GroundHalfWidth + 20f, -0.2f, course.FieldLength * 0.5f);
			sea.AddComponent<MeshRenderer>();
			Layout.Add<UVScroller>(sea, "scrollFrameU", 600, "scrollFrameV", -300);

			if (course.Obstacles == Mission.CourseObstacles.Straight) {
				return;
			}
			float l = course.FieldLength;
			Castle(stage, "Castle00", new Vector3(-3f, 0f, l * 0.5f));
			Castle(stage, "Castle01", new Vector3(2f, 0f, l * 0.4f));
			Rock(stage, "Rock00", new Vector3(5f, 0f, l * 0.3f));
			Rock(stage, "Rock01", new Vector3(-5.5f, 0f, l * 0.7f));
		}

		// A sand castle: its trigger (tag "Castle", layer "Ground") two levels below the Castle.
		static void Castle(GameObject parent, string name, Vector3 pos)
		{
			GameObject castle = Layout.Object(name, parent);
			GameObject model = Layout.Object("Model", castle);
			model.AddComponent<Animator>();
			GameObject hit = Layout.Object("Collision", model);
			hit.tag = "Castle";
			hit.layer = LayerMask.NameToLayer("Ground");
			Layout.Add<BoxCollider>(hit, "m_IsTrigger", true,
				"m_Center", new Vector3(0f, 0.3f, 0f), "m_Size", new Vector3(1.2f, 0.6f, 1.2f));
			castle.AddComponent<Castle>();
			castle.transform.localPosition = pos;
		}

		// A rock that runners go around: layer "Object", with its avoidance radius.
		static void Rock(GameObject parent, string name, Vector3 pos)
		{
			GameObject rock = Layout.Object(name, parent);
			rock.transform.localPosition = pos;
			rock.layer = LayerMask.NameToLayer("Object");
			Layout.Add<BoxCollider>(rock, "m_Center", new Vector3(0f, 0.5f, 0f), "m_Size", new Vector3(1.5f, 1f, 1.5f));
			Layout.Add<StageObjectCollision>(rock, "checkLength", 2.5f);
		}

		// The intro camera: it flies over the course, then closes in on the player at the start.
		static GameObject BuildDemoCamera(Course course)
		{
			GameObject demo = Layout.Object("GameDemoCamera");
			Transform[] points = new Transform[3];
			for (int i = 0; i < points.Length; i++) {
				GameObject point = Layout.Object("DemoPoint" + i.ToString("D2"), GameObject.Find("Stage"));
				float z = course.FieldLength * i / (points.Length - 1);
				point.transform.position = new Vector3(-10f, 6f, z - 5f);
				point.transform.LookAt(new Vector3(0f, 0f, z));
				points[i] = point.transform;
			}
			demo.AddComponent<Camera>();
			Layout.Add<GameDemoCamera>(demo, "mStageDemoPoint", points);
			return demo;
		}

		// Each round's start points (shuffled by BeachGameBase) and, in the Standard cup, its flags.
		static object StagePosData(Course course)
		{
			System.Type type = typeof(BeachGameBase).GetNestedType("StagePosData", System.Reflection.BindingFlags.NonPublic);
			System.Type startType = typeof(BeachGameBase).GetNestedType("StartData", System.Reflection.BindingFlags.NonPublic);
			System.Array rounds = System.Array.CreateInstance(type, course.Rounds);
			for (int r = 0; r < course.Rounds; r++) {
				System.Array starts = System.Array.CreateInstance(startType, Runners);
				for (int i = 0; i < Runners; i++) {
					object start = System.Activator.CreateInstance(startType, true);
					float x = (i - (Runners - 1) * 0.5f) * StartSpacing;
					Layout.SetFields(start, "mStartPosData", new Vector3(x, 0f, 0f), "angle", StartAngle);
					starts.SetValue(start, i);
				}
				int flags = course.FlagsInRound(r);
				Vector3[] flagPos = new Vector3[flags];
				for (int i = 0; i < flags; i++) {
					float x = (i - (flags - 1) * 0.5f) * 3f;
					flagPos[i] = new Vector3(x, 0f, course.FieldLength);
				}
				object round = System.Activator.CreateInstance(type, true);
				Layout.SetFields(round, "mStartData", starts, "mFlagPosData", flagPos);
				rounds.SetValue(round, r);
			}
			return rounds;
		}

		// Flag Hunt: the candidate points (open ones in sight, the others hidden), and per round how many
		// candidates are picked and how many of them hold a flag.
		static object FlagPointData(Course course)
		{
			System.Type type = typeof(BeachGameBase).GetNestedType("FlagPointData", System.Reflection.BindingFlags.NonPublic);
			System.Type pointType = typeof(BeachGameBase).GetNestedType("FlagPoaData", System.Reflection.BindingFlags.NonPublic);
			Vector3[] spots = {
				new Vector3(-6f, 0f, 12f), new Vector3(6f, 0f, 12f),
				new Vector3(-3f, 0f, 20f), new Vector3(3f, 0f, 20f),
				new Vector3(-6f, 0f, 28f), new Vector3(6f, 0f, 28f),
				new Vector3(-3f, 0f, 36f), new Vector3(3f, 0f, 36f),
			};
			System.Array points = System.Array.CreateInstance(pointType, spots.Length);
			for (int i = 0; i < spots.Length; i++) {
				object point = System.Activator.CreateInstance(pointType, true);
				Layout.SetFields(point, "pos", spots[i], "openFlag", i % 2 == 0);
				points.SetValue(point, i);
			}
			int[] candidates = new int[course.Rounds];
			int[] flags = new int[course.Rounds];
			for (int r = 0; r < course.Rounds; r++) {
				flags[r] = course.FlagsInRound(r);
				candidates[r] = flags[r] + 2;
			}
			object data = System.Activator.CreateInstance(type, true);
			Layout.SetFields(data, "mFlagPointPos", points, "mSetCandidateNum", candidates, "mSetFlagPointNum", flags);
			return data;
		}

		// What a stage's scene is made for: its cup, rule, length and obstacles, from its mission data.
		class Course
		{
			public readonly Mission.CupType Cup;
			public readonly Mission.CourseRule Rule;
			public readonly Mission.CourseObstacles Obstacles;
			public readonly float FieldLength;
			// Races in the scene: a tournament's rounds, or a point match's races with the play-off last.
			public readonly int Rounds;

			public Course(string sceneName)
			{
				Cup = sceneName.StartsWith("FlagHunt") ? Mission.CupType.FlagHunt : Mission.CupType.Standard;
				MissionExcelData data = Resources.Load<MissionExcelData>("Data/Mission/" + sceneName);
				Mission.CourseLength length = Mission.CourseLength.Short;
				int points = 3;
				if (data != null) {
					Rule = data.courseRule;
					Obstacles = data.courseObstacles;
					length = data.courseLength;
					points = Mathf.Max(1, data.pointRule);
				}
				FieldLength = (Cup == Mission.CupType.FlagHunt || length == Mission.CourseLength.Long) ? LongLength : ShortLength;
				if (Rule == Mission.CourseRule.PointMatch) {
					// Two flags a race: by then someone has the points, else the play-off decides.
					Rounds = (points - 1) * 2 + 2;
				} else {
					// Four runners, three flags: one runner is out each round, two are left in the final.
					Rounds = Runners - 1;
				}
			}

			public int FlagsInRound(int round)
			{
				if (Rule == Mission.CourseRule.PointMatch) {
					return round == Rounds - 1 ? 1 : 2;
				}
				return Runners - 1 - round;
			}
		}
	}
}
