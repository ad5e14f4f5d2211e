// Blank placeholders for what the Unity editor makes and the scripts don't hold: prefabs, the
// park and level assets, sound clips and the two scenes (the first scene's kept "Game" object and
// the level scene). Public, so that tests reuse them.
using System.Reflection;
using UnityEngine;

public class Placeholders
{
	/// <summary>
	/// Straight and Turn are the pieces that levels hand out and that the program places.
	/// BuildFirstScene makes separate hint copies with the same ids, so code that matches pieces by
	/// Id treats them alike.
	/// </summary>
	public readonly RollercoasterNode Straight, Turn;
	public readonly GameObject Trolley, Star;
	public readonly LevelInfo Level1, Level2, EditorLevel;
	public readonly ParkInfo Park1, Park2, EditorPark;

	/// <summary>Registers the resources and the level scene "Park1Level" with the host.</summary>
	public Placeholders()
	{
		// Turn is yaw in degrees over the piece's Length, so Straight (0) keeps its heading and
		// Turn (90) ends a quarter turn to the side.
		Straight = Piece("straight", 0f);
		Turn = Piece("turn", 90f);
		// The camera prefab is built first because the trolley's CameraPrefab field points at its
		// controller. Each of the two is its own inactive, kept prefab.
		GameObject trolleyCamera = Prefab("TrolleyCamera");
		trolleyCamera.AddComponent<TrolleyCameraController>();
		Child(trolleyCamera, "Camera").AddComponent<Camera>();
		Trolley = Prefab("Trolley");
		TrolleyController trolley = Trolley.AddComponent<TrolleyController>();
		trolley.Body = Trolley.AddComponent<Rigidbody>();
		trolley.CameraPrefab = trolleyCamera.GetComponent<TrolleyCameraController>();
		Trolley.AddComponent<SphereCollider>().radius = 1f;
		Star = Prefab("Star");
		Star.tag = "Star";
		SphereCollider starTrigger = Star.AddComponent<SphereCollider>();
		starTrigger.isTrigger = true;
		starTrigger.radius = 1f;
		StarController star = Star.AddComponent<StarController>();
		star.Holder = Child(Star, "Holder").transform;
		star.Star = Child(star.Holder.gameObject, "Mesh").AddComponent<MeshRenderer>();
		star.Particles = Child(Star, "Particles").AddComponent<ParticleSystem>();
		star.Normal = new Material { name = "StarNormal" };
		star.Collected = new Material { name = "StarCollected" };
		StandIn.AddResource("Screens/GameScreen", Prefab("GameScreen").AddComponent<GameScreenController>().gameObject);
		// Each clip is registered under "Sounds/" plus its name, which is the path SoundController
		// loads from, so SoundController.Play("oops") finds the "oops" clip.
		foreach (string sound in new[] { "menuMusic", "gameMusic", "connected", "oops", "star_collected" })
		{
			StandIn.AddResource("Sounds/" + sound, new AudioClip { name = sound });
		}

		// Level1 offers 3 straight and 6 turn pieces. Its EndNodePosition (0, 0, 40) is the same
		// point where BuildLevelScene puts the end station.
		Level1 = Level("Level1", Straight, 3, Turn, 6);
		Level1.CorrectWay = new[] { "straight", "straight", "straight" };
		Level1.EndNodePosition = new Vector3(0f, 0f, 40f);
		// Only Level1 gets a star. The other levels keep the empty array from Level, so
		// GenerateStars makes no stars for them.
		Level1.StarPosition = new[] { new Vector3(0f, 0f, 25f) };
		Level1.FinalCameraPosition = new Vector3(20f, 15f, 20f);
		Level1.FinalCameraRotation = new Vector3(30f, -135f, 0f);
		Level2 = Level("Level2", Straight, 5, Turn, 5);
		Level2.DependsOnLevel = Level1;
		EditorLevel = Level("EditorLevel", Straight, 50, Turn, 50);
		EditorLevel.IsInGameEditorLevel = true;
		EditorLevel.CreatedInfo = new LevelInfo.LevelInfoCreated { Nodes = new string[0] };
		Park1 = Park("Park1", "Wooden Park", 0, Level1, Level2);
		Park2 = Park("Park2", "Steel Park", 1000000, new LevelInfo[0]);
		Park2.OpenAfterLevel = Level1;
		EditorPark = Park("EditorPark", "My Park", 0, EditorLevel);
		EditorPark.LevelCreatedTitle = "MyTrack";

		// Only the builder is registered here, so the level scene's objects are made when
		// "Park1Level" is loaded, not now.
		StandIn.AddScene("Park1Level", BuildLevelScene);
	}

	/// <summary>The first scene: the kept "Game" object with the game's services.</summary>
	public void BuildFirstScene()
	{
		GameObject game = new GameObject("Game");
		game.AddComponent<GameSaverController>();
		ServiceLocator services = game.AddComponent<ServiceLocator>();
		services.ResourceLoader = game.AddComponent<ResourceLoader>();
		services.PopupController = game.AddComponent<PopupController>();
		services.ResourceLoader.Parks = new[] { Park1, Park2, EditorPark };
		services.ResourceLoader.TrolleyPrefab = Trolley;
		services.ResourceLoader.StarPrefab = Star;
		services.ResourceLoader.HintPrefabs = new[] { Piece("straight", 0f), Piece("turn", 90f) };
		GameObject mainCamera = Prefab("MainCamera");
		services.ResourceLoader.MainCameraPrefab = mainCamera.AddComponent<CameraController>();
		Child(mainCamera, "Camera").AddComponent<Camera>();
		game.AddComponent<CoinSetter>();
		game.AddComponent<NotificationsController>();
	}

	/// <summary>The level scene: start station, end station with its trigger, and the LevelController.</summary>
	public void BuildLevelScene()
	{
		RollercoasterNode start = new GameObject("StartStation").AddComponent<RollercoasterNode>();
		start.Id = "start";
		GameObject endStation = new GameObject("EndStation") { tag = "EndStation" };
		SphereCollider trigger = endStation.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = 1f;
		RollercoasterNode end = Child(endStation, "EndNode").AddComponent<RollercoasterNode>();
		end.Id = "end";
		end.IsFinalNode = true;
		// The station is moved only after EndNode is attached. Child leaves its new object at the
		// world origin, so EndNode gets local zero here and follows the station to (0, 0, 40); if
		// it were attached after the move, it would stay at (0, 0, 0).
		endStation.transform.position = new Vector3(0f, 0f, 40f);
		LevelController level = new GameObject("Level").AddComponent<LevelController>();
		level.StartNode = start;
		level.EndNode = end;
		level.DummyLevelInfo = Level1;
	}

	/// <summary>
	/// A piece is an inactive, kept prefab with a LastMarker child and a Support child. The
	/// support's private Moving field is set by reflection to that support's own Moving child.
	/// </summary>
	static RollercoasterNode Piece(string id, float turn)
	{
		RollercoasterNode piece = Prefab(id).AddComponent<RollercoasterNode>();
		piece.Id = id;
		piece.Turn = turn;
		piece.LastMarker = Child(piece.gameObject, "LastMarker");
		piece.Support = Child(piece.gameObject, "Support").AddComponent<SupportController>();
		SetField(piece.Support, "Moving", Child(piece.Support.gameObject, "Moving").transform);
		return piece;
	}

	/// <summary>
	/// Both counts copy the prefab's Id into NodeId, so NodeId and Node.Id agree for every level
	/// built here.
	/// </summary>
	static LevelInfo Level(string name, RollercoasterNode piece1, int count1, RollercoasterNode piece2, int count2)
	{
		LevelInfo level = ScriptableObject.CreateInstance<LevelInfo>();
		level.name = name;
		level.Nodes = new[]
		{
			new LevelInfo.RollercoasterNodeCount { Node = piece1, NodeId = piece1.Id, Count = count1 },
			new LevelInfo.RollercoasterNodeCount { Node = piece2, NodeId = piece2.Id, Count = count2 }
		};
		level.StarPosition = new Vector3[0];
		return level;
	}

	/// <summary>
	/// LevelsList is private, so it is filled by reflection, and an empty levels argument leaves
	/// the park with an empty array rather than null.
	/// </summary>
	static ParkInfo Park(string name, string title, int price, params LevelInfo[] levels)
	{
		ParkInfo park = ScriptableObject.CreateInstance<ParkInfo>();
		park.name = name;
		park.Title = title;
		park.Price = price;
		SetField(park, "LevelsList", levels);
		return park;
	}

	/// <summary>Prefabs are kept inactive, so that they neither update nor are found.</summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		// The prefab is kept, so loading a scene does not remove it. Children added with Child are
		// inactive too, because activeInHierarchy also checks the parent.
		Object.DontDestroyOnLoad(prefab);
		return prefab;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// The parent setter keeps the world pose, and a new object sits at the world origin, so
		// the child's local position is the origin as seen from the parent. That local position is
		// zero only while the parent is still at the origin.
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>Sets a private [SerializeField] field, as the editor's inspector does.</summary>
	static void SetField(object target, string field, object value)
	{
		// GetField returns null for a misspelt or public field name, and SetValue then throws a
		// NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
