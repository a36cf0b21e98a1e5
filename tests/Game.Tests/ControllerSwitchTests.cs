/*
 * Three test controllers append their OnWillAppear, OnAppear and OnDisappear calls to one static
 * list; the tests switch between them with AppApplication.SwitchController and read the
 * activator's current root controller. The constructor builds the start scene, switches to
 * TestFirstController, waits for it and then clears the list, so each test sees only the calls of
 * its own switch. A successful switch is expected to call the new screen's will-appear, then the
 * old screen's disappear, then the new screen's appear, and to destroy the old object. A failed
 * will-appear must leave the old screen current and alive.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A screen of the tests: records its transition calls in Calls.</summary>
	public abstract class RecordingController : AppPrefabController
	{
		/// <summary>
		/// Static and shared by every controller and test, so it must be cleared after the setup
		/// switch or those calls would show up in the assertions.
		/// </summary>
		public static readonly List<string> Calls = new List<string>();

		public static string PrefabDirPath { get { return "Prefabs/Tests"; } }

		public ControllerParameter Parameter { get; private set; }

		/// <summary>
		/// Status handed to onWillAppear's completion; TestFailingController overrides it to make
		/// the switch fail.
		/// </summary>
		protected virtual IControllerTransitionStatus WillAppearStatus { get { return ControllerTransitionStatus.Completed; } }

		public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
		{
			Parameter = controllerParameter;
			Calls.Add(GetType().Name + ".OnWillAppear");
			// Completion is called before onWillAppear returns, so the switch can go on within the
			// same call.
			completion(WillAppearStatus);
		}

		public override void onAppear()
		{
			Calls.Add(GetType().Name + ".OnAppear");
		}

		public override void OnDisappear()
		{
			Calls.Add(GetType().Name + ".OnDisappear");
		}
	}

	public class TestFirstController : RecordingController
	{
		public static string PrefabName { get { return "TestFirstController"; } }
	}

	public class TestSecondController : RecordingController
	{
		public static string PrefabName { get { return "TestSecondController"; } }
	}

	public class TestFailingController : RecordingController
	{
		public static string PrefabName { get { return "TestFailingController"; } }

		protected override IControllerTransitionStatus WillAppearStatus { get { return ControllerTransitionStatus.Failed; } }
	}

	/// <summary>
	/// Screen switches through AppApplication.SwitchController and the PrefabControllerActivator of the start scene.
	/// </summary>
	public class ControllerSwitchTests : EngineTest
	{
		readonly PrefabControllerActivator activator;
		readonly TestFirstController first;
		readonly GameObject firstObject;

		public ControllerSwitchTests()
		{
			activator = BuildStartScene();
			AppApplication.SwitchController<TestFirstController>();
			RunUntil(() => activator.CurrentRootController is TestFirstController);
			first = (TestFirstController)activator.CurrentRootController;
			firstObject = first.gameObject;
			RecordingController.Calls.Clear();
		}

		[Fact]
		public void SwitchShowsNewScreenAndDestroysOldOne()
		{
			AppApplication.SwitchController<TestSecondController>();
			RunUntil(() => activator.CurrentRootController is TestSecondController);
			// Unity carries out Destroy at the end of a frame, so one more frame is needed before
			// the old object reads as null.
			RunFrames(1);

			Assert.Equal(new[] { "TestSecondController.OnWillAppear", "TestFirstController.OnDisappear", "TestSecondController.OnAppear" }, RecordingController.Calls);
			// Unity's overloaded == reports a destroyed object as null, so this checks destruction
			// rather than a null reference.
			Assert.True(firstObject == null);
		}

		[Fact]
		public void FailedWillAppearKeepsOldScreen()
		{
			AppApplication.SwitchController<TestFailingController>();
			// Waits for the first recorded call, then two more frames, so a switch that wrongly
			// went on would have had time to record further calls.
			RunUntil(() => RecordingController.Calls.Count > 0);
			RunFrames(2);

			Assert.Equal(new[] { "TestFailingController.OnWillAppear" }, RecordingController.Calls);
			Assert.Same(first, activator.CurrentRootController);
			Assert.False(firstObject == null);
			Assert.True(UnityEngine.Object.FindObjectOfType<TestFailingController>() == null);
		}
	}
}
