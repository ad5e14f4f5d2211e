/*
 * Runs one level. It builds a track by chaining node prefabs after StartNode, tracks per-type
 * usage against the limits in levelInfo, and locks editing once the last node's end meets EndNode.
 * Trolley events drive failure, success and star saving, and the camera recenters on the newest
 * piece. Start creates a game screen with DummyLevelInfo when the scene has none. Init must run
 * before the other handlers because it sets levelInfo, gameScreen, trolley and the camera. Update
 * recomputes CanPlaceNode from node collisions each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dordevel;

public class LevelController : MonoBehaviour
{
    public LevelInfo DummyLevelInfo;

    public RollercoasterNode StartNode;
    public RollercoasterNode EndNode;
    /// <summary>
    /// Order is track order; Last is the piece the next one attaches to.
    /// </summary>
    readonly LinkedList<RollercoasterNode> nodes = new LinkedList<RollercoasterNode>();
    public LinkedList<RollercoasterNode> Nodes { get { return nodes; } }

    LevelInfo levelInfo;

    TrolleyController trolley;
    GameScreenController gameScreen;
    CameraController mainCamera;

    bool CanPlaceNode { get; set; }
    bool IsLevelConnected { get; set; }

    [HideInInspector]
    public float LevelStartTime { get; private set; }

    List<GameObject> stars;

    int playedCount;

    void Start() {
        GameScreenController gsc = FindObjectOfType<GameScreenController>();
        if (gsc == null) {
            gsc = Instantiate(Resources.Load<GameObject>("Screens/GameScreen")).GetComponent<GameScreenController>();
            gsc.Show(DummyLevelInfo);
        }
    }

    private CameraController GetMainCamera() {
        if (mainCamera == null) {
            // Created lazily, and Init receives gameScreen, so gameScreen must already be set, as
            // it is in Init.
            mainCamera = Instantiate(ServiceLocator.Instance.ResourceLoader.GetMainCameraPrefab().gameObject).GetComponent<CameraController>();
            mainCamera.Init(gameScreen);
        }
        return mainCamera;
    }

    public void Init (GameScreenController gameScreenController, LevelInfo levelInfo) {
        this.levelInfo = levelInfo;
        gameScreen = gameScreenController;

        levelInfo.Reset();
        LevelHintController.Reset();

        trolley = Instantiate(ServiceLocator.Instance.ResourceLoader.TrolleyPrefab).GetComponent<TrolleyController>();
        
        // Frames both ends of the level; if they are more than 15 apart, the camera backs off by
        // their distance.
        GetMainCamera().CenterCameraTo(new Transform[] { StartNode.transform, EndNode.transform });
        gameScreen.ConnectWithGameObjects(mainCamera, trolley);
        trolley.OnFailed += OnFailed;
        trolley.OnSucceed += OnSucceed;
        trolley.OnStarCollected += OnStarCollected;
        trolley.AttachToNode(StartNode, false);
        CanPlaceNode = true;

        if (!levelInfo.IsInGameEditorLevel) {
            stars = LevelGenerator.GenerateStars(levelInfo);
            // A position with magnitude up to 0.1 is treated as unset, so EndNode keeps its scene
            // placement.
            if (levelInfo.EndNodePosition.magnitude > 0.1f) {
                EndNode.transform.root.eulerAngles = levelInfo.EndNodeRotation;
                EndNode.transform.root.position = levelInfo.EndNodePosition;
            }
        } else {
            EndNode.transform.root.gameObject.SetActive(false);
            GameAnalytics.Log("level_editor_start", "id", levelInfo.name);
        }

        LevelGenerator.GenerateNodes(levelInfo, OnNodeCreate);

        GameAnalytics.Log("level_start", "id", levelInfo.name);
        LevelStartTime = Time.time;
        playedCount = 0;
        // The editor popup shows once per controller instance.
        if (levelInfo.IsInGameEditorLevel && !isEditorTipShown) {
            isEditorTipShown = true;
            ServiceLocator.Instance.PopupController.Show(Localizator.localized("in_game_editor"), null);
        }
    }

    bool isEditorTipShown = false;

    void OnFailed() {
        gameScreen.OnTrolleyFails();
        trolley.AttachToNode(StartNode, false);
        SoundController.Play("oops");
    }


    void OnSucceed() {
        if (!levelInfo.IsEditorLevel) {
            // For normal levels a trolley finish counts only once the track is connected; editor
            // levels just send the trolley back to the start.
            if (! IsLevelConnected) {
                return;
            }
            levelInfo.GetSaveInfo().IsCompleted = true;
            List<string> nodeIds = new List<string>();
            foreach (RollercoasterNode node in nodes) {
                nodeIds.Add(node.Id);
            }
            levelInfo.GetSaveInfo().Nodes = nodeIds.ToArray();
            // Links the last piece to EndNode so the trolley can run onto it. nodes is non-empty
            // here because IsLevelConnected is only set after a node is added.
            nodes.Last.Value.SetNextNode(EndNode);
            trolley.SetFinished(true);

            
            gameScreen.OnSucceed(levelInfo.GetSaveInfo().StarsCount);
            GameAnalytics.Log("level_complete", "id", levelInfo.name, "stars", levelInfo.GetSaveInfo().StarsCount, "time", Mathf.RoundToInt(Time.time - LevelStartTime));
        } else {
            trolley.AttachToNode(StartNode, false);
        }
    
    }

    /// <summary>
    /// Rebuilds StarCollected, padding with false up to the star's index. Example: saved [true] and
    /// the collected star is stars[2], which gives [true,false,true] and StarsCount 2. A star not
    /// found in stars leaves the flags unchanged.
    /// </summary>
    void OnStarCollected(GameObject star) {
        List<bool> starCollected = new List<bool>();
        var saveInfo = levelInfo.GetSaveInfo();
        if (saveInfo.StarCollected == null) {
            saveInfo.StarCollected = new bool[0];
        }
        for (int i = 0; i < saveInfo.StarCollected.Length; i++) {
            starCollected.Add(saveInfo.StarCollected[i]);
        }
        for (int i = 0; i < stars.Count; i++) {
            if (ReferenceEquals(stars[i], star)) {
                for (int j = starCollected.Count; j <= i; j++) {
                    starCollected.Add(false);
                }
                starCollected[i] = true;
                break;
            }
        }
        int count = 0;
        for (int i = 0; i < starCollected.Count; i++) {
            if (starCollected[i]) {
                count++;
            }
        }
        saveInfo.StarsCount = count;
        saveInfo.StarCollected = starCollected.ToArray();

        SoundController.Play("star_collected");
    }

    void Update() {
        CanPlaceNode = true;

        foreach (RollercoasterNode node in nodes) {
            if (node.IsCollided()) {
                CanPlaceNode = false;
                break;
            }
        }
    }

    /// <summary>
    /// Guards run in this order: already connected, a colliding node, the same type as an
    /// unfinalized last piece, then the type's quota. A type with no entry in levelInfo.Nodes has
    /// no limit. The first matching entry is charged before the instance is made.
    /// </summary>
    public void OnNodeCreate(RollercoasterNode node, bool created = false) {
        if (IsLevelConnected) {
            return;
        }
        if (! CanPlaceNode) {
            gameScreen.ShowMessage(Localizator.localized("unable_to_create_node"), true, 0, true);
            return;
        }

        Transform nodeStart;
        if (nodes.Count > 0) {
            // The new piece starts where the current last one ends, or at StartNode's end for the
            // first piece.
            nodeStart = nodes.Last.Value.GetEnd();
            if (node.IsSameType(nodes.Last.Value)
                && !nodes.Last.Value.IsFinalized) {
                return;
            }
        } else {
            nodeStart = StartNode.GetEnd();
        }

        for (int i = 0; i < levelInfo.Nodes.Length; i++) {
            if (node.IsSameType(levelInfo.Nodes[i].Node)) {
                if (levelInfo.Nodes[i].UsedCount >= levelInfo.Nodes[i].Count) {
                    return;
                }
                levelInfo.Nodes[i].UsedCount++;
                break;
            }
        }

        GameObject go = Instantiate(node.gameObject);
        RollercoasterNode newNode = go.GetComponent<RollercoasterNode>();
        if (nodes.Count > 0) {
            nodes.Last.Value.SetNextNode(newNode);
        } else {
            StartNode.SetNextNode(newNode);
        }

        nodes.AddLast(newNode);
        nodes.Last.Value.Init(nodeStart);
        // Every fifth piece, counts 5, 10 and so on, is finalized with true.
        nodes.Last.Value.Finalize(nodes.Count % 5 == 0);
        UpdateActiveNodes();
        if (!levelInfo.IsEditorLevel && !levelInfo.IsInGameEditorLevel) {
            // Connected means within 0.1 units, since a squared distance under 0.01 is used, and
            // within 30 degrees of EndNode's start.
            bool areNodesConnected = (nodes.Last.Value.GetPositionAt(nodes.Last.Value.GetLength()) - EndNode.GetPositionAt(0)).sqrMagnitude < 0.01f;
            bool nodesRotationConnected = Quaternion.Angle(nodes.Last.Value.GetRotationAt(nodes.Last.Value.GetLength()), EndNode.GetRotationAt(0)) < 30f;
            if (areNodesConnected && nodesRotationConnected) {
                OnLevelConnected(created);
            }
        }
        // A single transform resets the camera distance to the 15 floor.
        GetMainCamera().CenterCameraTo(new Transform[] { nodes.Last.Value.transform });

        if (LevelHintController.CheckAndResetHint(nodes)) {
            gameScreen.ShowMessage(Localizator.localized("good"), true, 0, true);
        }
    }

    /// <summary>
    /// created set to true skips the sound and the analytics event.
    /// </summary>
    void OnLevelConnected(bool created) {
        IsLevelConnected = true;
        gameScreen.OnLevelConnected();
        DisableActiveNodes();
        if (!created) {
            SoundController.Play("connected");
            GameAnalytics.Log("level_connected", "id", levelInfo.name, "time", Mathf.RoundToInt(Time.time - LevelStartTime));
        }
    }

    public void OnRemoveLast() {
        if (nodes.Count == 0) {
            return;
        }

        if (IsLevelConnected) {
            return;
        }

        for (int i = 0; i < levelInfo.Nodes.Length; i++) {
            if (levelInfo.Nodes[i].Node.IsSameType(nodes.Last.Value)) {
                // Refunds one use of the first matching type, clamped between 0 and that type's
                // Count.
                levelInfo.Nodes[i].UsedCount = Mathf.Clamp(levelInfo.Nodes[i].UsedCount - 1, 0, levelInfo.Nodes[i].Count);
                break;
            }
        }

        Destroy(nodes.Last.Value.gameObject);
        nodes.RemoveLast();
        UpdateActiveNodes();
        if (nodes.Count > 0) {
            GetMainCamera().CenterCameraTo(new Transform[] { nodes.Last.Value.transform });
        }
    }

    /// <summary>
    /// Clears every piece and unlocks placing, so a connected track can be rebuilt.
    /// </summary>
    public void OnDestroyButton() {
        levelInfo.Reset();
        foreach (RollercoasterNode node in nodes) {
            Destroy(node.gameObject);
        }
        nodes.Clear();
        IsLevelConnected = false;
        gameScreen.ResetControls();
    }

    void UpdateActiveNodes() {
		foreach (RollercoasterNode node in nodes) {
			// Only the current tail is flagged as last, and every node rechecks its supports after
			// each change.
			node.SetIsLast(ReferenceEquals (node, nodes.Last.Value));
			node.CheckSupports ();
		}
    }

    void DisableActiveNodes() {
        foreach (RollercoasterNode node in nodes) {
            // Once connected, no node is marked as last.
            node.SetIsLast(false);
        }
    }

    public void OnPlay() {
        trolley.Launch();
        // The camera follows the trolley until the next CenterCameraTo.
        mainCamera.AttachCameraTo(trolley.transform);
        playedCount++;
        GameAnalytics.Log("level_play", "id", levelInfo.name, "time", Mathf.RoundToInt(Time.time - LevelStartTime), "count", playedCount);
    }

    public bool CanMakeHint() {
        return levelInfo != null && levelInfo.ShowHintButton && !IsLevelConnected && LevelHintController.CanMakeHint(levelInfo, nodes);
    }

    public void MakeHint() {
        LevelHintController.CreateHint(levelInfo, nodes, StartNode);
    }

    public void SaveLevelToPark() {
        
        var created = new LevelInfo.LevelInfoCreated();
        // Keeps an existing title; otherwise builds one from the park's created-level title plus
        // the current timestamp.
        if (levelInfo.CreatedInfo != null && !string.IsNullOrEmpty(levelInfo.CreatedInfo.Title)) {
            created = levelInfo.CreatedInfo;
        } else {
            created.Title = levelInfo.ParkInfo.LevelCreatedTitle + Constants.Timestamp;
            created.ScneneName = levelInfo.SceneName;
        }
        List<string> nodeIds = new List<string>();
        foreach (RollercoasterNode node in nodes) {
            nodeIds.Add(node.Id);
        }
        created.Nodes = nodeIds.ToArray();
        Dordevel.PlayerData.SaveLevel(created);
        levelInfo.ParkInfo.ResetCachedLevels();
        GameAnalytics.Log("level_editor_saved", "id", levelInfo.name, "nodesCount", nodeIds.Count);
        ServiceLocator.Instance.PopupController.Show(Localizator.localized("saved"), null);
    }
}
