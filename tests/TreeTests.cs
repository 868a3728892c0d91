/*
 * xUnit facts that check the generated library through its public surface: instantiation by tree
 * type, how the UnitCombat and PathAITest trees sequence actions over ticks, when resets happen,
 * reflection onto agents that are not blueprints, forward delegates, debugger overrides and break
 * points, asset data and id ranges. Each fact builds fresh agents and trees. The test agents
 * record handler calls by action name and return a result set per action, Success by default.
 */
using System;
using System.Collections.Generic;
using Behave.Runtime;
using Behave.Debugger;
using Xunit;

public class TreeTests
{
	const BLBreachBehaviorLibrary.TreeType PathTree = BLBreachBehaviorLibrary.TreeType.PathAITest_UnitCombatTree;
	const BLBreachBehaviorLibrary.TreeType UnitTree = BLBreachBehaviorLibrary.TreeType.UnitCombatTree;
	/// <summary>
	/// Holds an action name, not a result: it names the action that facts make return Running to
	/// keep a tree mid-sequence.
	/// </summary>
	const string Running = "ApproachTargetObject";

	/// <summary>
	/// The order in which the unit tree is expected to tick its actions when every one succeeds.
	/// </summary>
	static readonly string[] FullUnitTick = { "StunCheck", "AcquireTargetObject", "ApproachTargetObject", "ConfirmValidTarget", "ExecuteSkillAttack" };

	[Fact]
	public void InstantiateTree_GivesEachTypeItsTree_FallsBackForOtherBlueprints_AndNullForUnknown()
	{
		UnitAgent unit = new UnitAgent();
		PathAgent path = new PathAgent();
		Tree unitTree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, unit);
		Tree pathTree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, path);
		Assert.Equal(UnitTree, BLBreachBehaviorLibrary.Type(unitTree));
		Assert.Equal(PathTree, BLBreachBehaviorLibrary.Type(pathTree));
		Assert.True(BLBreachBehaviorLibrary.DidInstantiate(unitTree));
		Assert.True(BLBreachBehaviorLibrary.DidInstantiate(pathTree));

		// The unit blueprint is offered to the PathAITest tree: its handlers are reflected.
		Tree crossTree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, unit);
		Assert.Equal(PathTree, BLBreachBehaviorLibrary.Type(crossTree));
		// The PathAITest tree returns Running after its first two actions even when every handler
		// succeeds, as the PathAITest fact also expects.
		Assert.Equal(BehaveResult.Running, crossTree.Tick(unit, crossTree, null));
		Assert.Equal(new[] { "AcquireTargetObject", "ApproachTargetObject" }, unit.Ticks);
		// A count of one shows that the unit blueprint's Init override is reached through the
		// other tree type too.
		Assert.Equal(1, unit.ApproachInits);

		Assert.Null(BLBreachBehaviorLibrary.InstantiateTree(BLBreachBehaviorLibrary.TreeType.Unknown, unit));
	}

	[Fact]
	public void UnitCombatTree_RunsTheSequence_ResumesARunningAction_AndAStunResetsIt()
	{
		UnitAgent unit = new UnitAgent();
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, unit);
		Assert.Equal(BehaveResult.Success, tree.Tick(unit, tree, null));
		Assert.Equal(FullUnitTick, unit.Ticks);

		unit.Ticks.Clear();
		unit.Resets.Clear();
		unit.ApproachInits = 0;
		// From here on, ApproachTargetObject keeps returning Running, so each tick stops there.
		unit.Results[Running] = BehaveResult.Running;
		Assert.Equal(BehaveResult.Running, tree.Tick(unit, tree, null));
		Assert.Equal(BehaveResult.Running, tree.Tick(unit, tree, null));
		Assert.Equal(new[] { "StunCheck", "AcquireTargetObject", Running, "StunCheck", "AcquireTargetObject", Running }, unit.Ticks);
		// Two ticks reach the running action but call its Init only once: a resumed action is not
		// initialised again, nor reset.
		Assert.Equal(1, unit.ApproachInits);
		Assert.DoesNotContain(Running, unit.Resets);

		unit.Ticks.Clear();
		// A failing stun check ends the tick at once, and the action left running is reset.
		unit.Results["StunCheck"] = BehaveResult.Failure;
		Assert.Equal(BehaveResult.Failure, tree.Tick(unit, tree, null));
		Assert.Equal(new[] { "StunCheck" }, unit.Ticks);
		Assert.Contains(Running, unit.Resets);
	}

	[Fact]
	public void UnitCombatTree_AFailedInitSkipsTheActionsTick()
	{
		// When Init fails, the action's tick is skipped and the whole tree fails.
		UnitAgent unit = new UnitAgent { ApproachInit = BehaveResult.Failure };
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, unit);
		Assert.Equal(BehaveResult.Failure, tree.Tick(unit, tree, null));
		Assert.Equal(new[] { "StunCheck", "AcquireTargetObject" }, unit.Ticks);
	}

	[Fact]
	public void PathAITestTree_RunsOverTwoTicks_AndAFailureResetsTheSequence()
	{
		PathAgent path = new PathAgent();
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, path);
		Assert.Equal(BehaveResult.Running, tree.Tick(path, tree, null));
		Assert.Equal(new[] { "AcquireTargetObject", "ApproachTargetObject" }, path.Ticks);
		Assert.Equal(BehaveResult.Success, tree.Tick(path, tree, null));
		Assert.Equal("ExecuteSkillAttack", path.Ticks[2]);

		// This tick is unchecked. The next tick is expected to reach ExecuteSkillAttack, whose
		// Failure then becomes the tree's result.
		tree.Tick(path, tree, null);
		path.Results["ExecuteSkillAttack"] = BehaveResult.Failure;
		Assert.Equal(BehaveResult.Failure, tree.Tick(path, tree, null));
		path.Ticks.Clear();
		// After the failure, the sequence starts over from AcquireTargetObject rather than
		// resuming.
		Assert.Equal(BehaveResult.Running, tree.Tick(path, tree, null));
		Assert.Equal(new[] { "AcquireTargetObject", "ApproachTargetObject" }, path.Ticks);
	}

	[Fact]
	public void Reset_BetweenTicksResetsAtOnce_AndFromAHandlerWaitsForTheTickToEnd()
	{
		UnitAgent unit = new UnitAgent();
		unit.Results[Running] = BehaveResult.Running;
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, unit);
		tree.Tick(unit, tree, null);
		// A reset between ticks resets the running action at once and sets LastTickedAction back
		// to Unknown.
		tree.Reset(unit, tree, null);
		Assert.Contains(Running, unit.Resets);
		Assert.Equal((int)BLBreachBehaviorLibrary.ActionType.Unknown, tree.LastTickedAction);

		unit.Resets.Clear();
		// Starts true so that the assertion below fails if the handler never sees the running
		// action's tick.
		bool resetDuringTick = true;
		unit.OnTick = sender => {
			if (Record.Action(sender) != Running) { return; }
			// This reset comes from inside the running action's own tick. It is expected to be
			// held as a request and carried out after the tick returns, which is why ResetRequest
			// must be false again afterwards.
			sender.Reset(unit, sender, null);
			resetDuringTick = unit.Resets.Contains(Running);
		};
		tree.Tick(unit, tree, null);
		Assert.False(resetDuringTick);
		Assert.Contains(Running, unit.Resets);
		Assert.Equal((int)BLBreachBehaviorLibrary.ActionType.Unknown, tree.LastTickedAction);
		Assert.False(tree.ResetRequest);
	}

	[Fact]
	public void PlainAgent_HandlersRunByReflection_OthersFallToTheGenericTickAndReset()
	{
		PlainAgent agent = new PlainAgent();
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, agent);
		Assert.Equal(BehaveResult.Success, tree.Tick(agent, tree, null));
		// Every action's call is followed by its reset. Only the StunCheck tick and reset and the
		// approach Init come from the agent's named methods; everything else goes to the generic
		// Tick and Reset.
		Assert.Equal(new[] {
			"TickStunCheckAction", "ResetStunCheckAction",
			"Tick AcquireTargetObject", "Reset AcquireTargetObject",
			"InitApproachTargetObjectAction", "Tick ApproachTargetObject", "Reset ApproachTargetObject",
			"Tick ConfirmValidTarget", "Reset ConfirmValidTarget",
			"Tick ExecuteSkillAttack", "Reset ExecuteSkillAttack" }, agent.Calls);
	}

	[Fact]
	public void Forwards_RefuseIdsTheTreeLacks_AndResetForwardsRemovesOnlyTheTargetsOwn()
	{
		PathAgent path = new PathAgent();
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, path);
		List<string> calls = new List<string>();
		ForwardOwner first = new ForwardOwner("first", calls);
		ForwardOwner second = new ForwardOwner("second", calls);
		// StunCheck is not part of the PathAITest tree. Id 13 passes IsAction below but is not one
		// of the unit tree's actions, so both calls are refused.
		Assert.False(tree.SetTickForward((int)BLBreachBehaviorLibrary.ActionType.StunCheck, first.Tick));
		Assert.False(BLBreachBehaviorLibrary.InstantiateTree(UnitTree, new UnitAgent()).SetTickForward(13, first.Tick));

		Assert.True(tree.SetTickForward((int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject, first.Tick));
		// The second forward combines both owners. ResetForwards(first) strips first from both
		// ids: AcquireTargetObject falls back to the agent, and ApproachTargetObject calls only
		// second, which is why the agent records just one tick.
		Assert.True(tree.SetTickForward((int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject, (TickForward)first.Tick + second.Tick));
		tree.ResetForwards(first);
		tree.Tick(path, tree, null);
		Assert.Equal(new[] { "second ApproachTargetObject" }, calls);
		Assert.Equal(new[] { "AcquireTargetObject" }, path.Ticks);
	}

	[Fact]
	public void Debugger_OverrideReplacesTheResult_AndABreakPointUnplugsOnce()
	{
		UnitAgent unit = new UnitAgent();
		Tree tree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, unit);
		// The override works by action name. The agent's handler still runs, but the tree takes
		// Failure, so the tick stops after StunCheck.
		Assert.True(Debugging.SetOverride(tree, "StunCheck", BehaveResult.Failure));
		Assert.Equal(BehaveResult.Failure, tree.Tick(unit, tree, null));
		Assert.Equal(new[] { "StunCheck" }, unit.Ticks);

		PathAgent path = new PathAgent();
		Tree pathTree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, path);
		Assert.True(Debugging.SetBreakPoint(pathTree, 2));
		// The break stops the first tick after AcquireTargetObject and unplugs the tree. The next
		// tick resumes with ApproachTargetObject, and the break does not fire again.
		Assert.Equal(BehaveResult.Running, pathTree.Tick(path, pathTree, null));
		Assert.False(pathTree.Plugged);
		Assert.Equal(new[] { "AcquireTargetObject" }, path.Ticks);
		Assert.Equal(BehaveResult.Running, pathTree.Tick(path, pathTree, null));
		Assert.Equal(new[] { "AcquireTargetObject", "ApproachTargetObject" }, path.Ticks);
	}

	[Fact]
	public void TickAgent_WithAnIdTheTreeLacksFails()
	{
		Tree pathTree = BLBreachBehaviorLibrary.InstantiateTree(PathTree, new PathAgent());
		Tree unitTree = BLBreachBehaviorLibrary.InstantiateTree(UnitTree, new UnitAgent());
		// An id the tree lacks yields Failure rather than an exception, whether it is a real
		// action of another tree or an unused number.
		Assert.Equal(BehaveResult.Failure, pathTree.TickAgent((int)BLBreachBehaviorLibrary.ActionType.StunCheck, true, pathTree, string.Empty, 0f));
		Assert.Equal(BehaveResult.Failure, unitTree.TickAgent(99, true, unitTree, string.Empty, 0f));
	}

	[Fact]
	public void AssetData_HasDataSizeBytes_AndIsLoadedOnce()
	{
		foreach (BLBreachBehaviorLibrary.TreeType type in new[] { PathTree, UnitTree })
		{
			Tree tree = BLBreachBehaviorLibrary.InstantiateTree(type, new PlainAgent());
			Assert.Equal(tree.DataSize, tree.AssetData.Length);
			// The same array comes back on both reads, so the asset bytes are loaded once and then
			// kept.
			Assert.Same(tree.AssetData, tree.AssetData);
		}
	}

	[Fact]
	public void Ids_ActionAndDecoratorBounds_AndSelectTopPriority()
	{
		// Only the edges are probed: action ids start at 8 and end at 13, and 14 is a decorator
		// while neither of its neighbours is.
		Assert.False(BLBreachBehaviorLibrary.IsAction(7));
		Assert.True(BLBreachBehaviorLibrary.IsAction(8));
		Assert.True(BLBreachBehaviorLibrary.IsAction(13));
		Assert.False(BLBreachBehaviorLibrary.IsAction(14));
		Assert.False(BLBreachBehaviorLibrary.IsDecorator(13));
		Assert.True(BLBreachBehaviorLibrary.IsDecorator(14));
		Assert.False(BLBreachBehaviorLibrary.IsDecorator(15));

		UnitAgent unit = new UnitAgent();
		// With a null sender and the ids 9 and 8, the first one, 9, is returned. With no ids the
		// call throws instead of returning a default.
		Assert.Equal(9, unit.SelectTopPriority(null, 9, 8));
		Assert.Throws<IndexOutOfRangeException>(() => unit.SelectTopPriority(null));
	}
}
