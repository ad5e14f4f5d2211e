/*
 * Tests separate game parts outside any level: the main and trolley cameras, tutorial tips, the
 * analytics wrapper, click-to-hide, track supports and component caching. Each test builds only
 * the objects it needs, from the example's prefabs or bare GameObjects. It then advances time with
 * Frame or Run so that Start, Update and tweens have acted before the asserts.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests : GameTest
{
	[Fact]
	public void MainCameraCentresFollowsMovesAndIsPlaced()
	{
		// The camera is copied from the prefab the resource loader returns, and Init ties it to a
		// fresh game screen before any movement call.
		CameraController camera = Object.Instantiate(ServiceLocator.Instance.ResourceLoader.GetMainCameraPrefab().gameObject).GetComponent<CameraController>();
		camera.Init(new GameObject("Screen").AddComponent<GameScreenController>());
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
		b.position = new Vector3(40f, 0f, 0f);
		camera.CenterCameraTo(new[] { a, b });
		StandIn.Run(3f);
		// A is at the origin and B is 40 along x, so centring on both puts the rig at their
		// midpoint (20, 0, 0).
		Near(new Vector3(20f, 0f, 0f), camera.transform.position);
		Near(new Vector3(0f, 0f, -40f), camera.GetCamera().transform.localPosition);

		camera.AttachCameraTo(b);
		camera.OffsetY(100f);
		b.position = new Vector3(0f, 0f, 50f);
		StandIn.Run(3f);
		// After attaching to B and OffsetY(100), the rig is expected at B's new position raised by
		// 20, not by 100.
		Near(new Vector3(0f, 20f, 50f), camera.transform.position);

		// A drag of 10 moves the camera 1 unit once it no longer orbits.
		camera.Rotate(Quaternion.identity);
		Vector3 before = camera.transform.position;
		camera.DetachAndMove(new Vector2(10f, 0f));
		StandIn.Run(3f);
		Assert.InRange((camera.transform.position - before).magnitude, 0.99f, 1.01f);

		camera.SetCameraTo(new Vector3(1f, 2f, 3f), Vector3.zero);
		StandIn.Run(1f);
		Near(new Vector3(1f, 2f, 3f), camera.GetCamera().transform.position);
		camera.SetEnabled(false);
		Assert.False(camera.IsEnabled());
	}

	[Fact]
	public void TrolleyCameraFollowsTheTrolley()
	{
		TrolleyController trolley = Object.Instantiate(game.Trolley).GetComponent<TrolleyController>();
		TrolleyCameraController camera = trolley.GetCamera();
		// A second GetCamera call must return the same camera, not make another.
		Assert.Same(camera, trolley.GetCamera());
		trolley.transform.position = new Vector3(5f, 1f, 2f);
		StandIn.Frame(1f / 60f);
		Near(trolley.transform.position, camera.transform.position);
	}

	[Fact]
	public void TutorTipsFadeInAndCancel()
	{
		GameObject screen = new GameObject("Tutor");
		// The tips are assigned while the screen is inactive, so they are in place before the
		// tutor's object becomes active.
		screen.SetActive(false);
		GameScreenTutorController tutor = screen.AddComponent<GameScreenTutorController>();
		CanvasGroup Tip() => new GameObject("Tip").AddComponent<CanvasGroup>();
		tutor.NodeTip = Tip();
		tutor.PlayTip = Tip();
		tutor.CameraTip = Tip();
		tutor.DestroyTip = Tip();
		tutor.HintTip = Tip();
		screen.SetActive(true);
		Assert.False(tutor.NodeTip.gameObject.activeSelf);

		tutor.ShowNodeTip();
		// The node tip stays fully transparent for at least 3.9 s and is fully shown by 5.1 s.
		StandIn.Run(3.9f);
		Assert.Equal(0f, tutor.NodeTip.alpha);
		StandIn.Run(1.2f);
		Assert.Equal(1f, tutor.NodeTip.alpha);

		tutor.CancelNodeTip();
		// A tip cancelled one second after being shown must stay hidden through the next five
		// seconds.
		tutor.ShowNodeTip();
		StandIn.Run(1f);
		tutor.CancelNodeTip();
		StandIn.Run(5f);
		Assert.False(tutor.NodeTip.gameObject.activeSelf);
	}

	[Fact]
	public void AnalyticsEventsReachAmplitudeAndARepeatedKeyThrows()
	{
		GameAnalytics.Log("opened");
		GameAnalytics.Log("level_play", "id", "L1", "time", 3, "count", 2);
		string output = Output();
		Assert.Contains("[Amplitude] opened", output);
		Assert.Contains("[Amplitude] level_play id=L1, time=3, count=2", output);
		// Arguments are key, value pairs, and the test expects a key given twice to throw
		// ArgumentException.
		Assert.Throws<ArgumentException>(() => GameAnalytics.Log("e", "id", 1, "id", 2));
	}

	[Fact]
	public void HideOnClickHidesItsObject()
	{
		HideOnClick hide = new GameObject("Tip").AddComponent<HideOnClick>();
		hide.OnPointerClick(new PointerEventData());
		Assert.False(hide.gameObject.activeSelf);
	}

	[Fact]
	public void SupportShowsItsMovingPartOnlyAboveHeightFive()
	{
		SupportController support = Object.Instantiate(game.Straight.gameObject).GetComponent<RollercoasterNode>().Support;
		Transform moving = support.transform.Find("Moving");
		// At height 6 the moving part is shown at y -0.7 under the same x and z; at exactly 5 it
		// is hidden.
		support.Place(new Vector3(1f, 6f, 2f));
		Assert.True(moving.gameObject.activeSelf);
		Near(new Vector3(1f, -0.7f, 2f), moving.position);
		support.Place(new Vector3(1f, 5f, 2f));
		Assert.False(moving.gameObject.activeSelf);
	}

	class Cached : CachedMonoBehavoiur
	{
		public Camera Find() => GetComponentCached<Camera>();
	}

	[Fact]
	public void CachedComponentIsKeptAndAMissingOneIsSearchedAgain()
	{
		Cached cached = new GameObject("Cached").AddComponent<Cached>();
		Assert.Null(cached.Find());
		Camera camera = cached.gameObject.AddComponent<Camera>();
		Assert.Same(camera, cached.Find());
		// After the cached camera is destroyed and a second one is added, the cache still returns
		// the first reference. Only a null result makes it search again.
		cached.gameObject.AddComponent<Camera>();
		Object.Destroy(camera);
		StandIn.Frame(1f / 60f);
		Assert.Same(camera, cached.Find());
	}
}
