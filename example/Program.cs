/*
 * Drives two behaviour trees for six frames, ticking each with the agent it was built for and
 * printing the frame, tree name, last ticked action and result. Unit replaces the stun check and
 * approach handlers with counters, while PathUnit adds nothing to its blueprint.
 */
using System;
using Behave.Runtime;

/// <summary>
/// A unit that needs three ticks to reach its target and is stunned on its second stun check.
/// </summary>
public class Unit : BABreachBehaviorLibrary_UnitCombatBlueprint
{
	private int approachTicks;
	private int stunChecks;

	public override BehaveResult TickStunCheckAction(Tree sender)
	{
		// The counter never restarts, so calls 1, 3, 4 and on succeed and only call 2 fails.
		return ++stunChecks == 2 ? BehaveResult.Failure : BehaveResult.Success;
	}

	public override BehaveResult InitApproachTargetObjectAction(Tree sender)
	{
		approachTicks = 0;
		return BehaveResult.Success;
	}

	public override BehaveResult TickApproachTargetObjectAction(Tree sender)
	{
		// After Init zeroes the count, ticks 1 and 2 return Running and tick 3 returns Success.
		return ++approachTicks < 3 ? BehaveResult.Running : BehaveResult.Success;
	}
}

public class PathUnit : BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint
{
}

public static class Program
{
	public static void Main()
	{
		Unit unit = new Unit();
		PathUnit pathUnit = new PathUnit();
		// Paired with trees by index: agents[i] must be the agent that trees[i] was instantiated
		// with.
		IAgent[] agents = { unit, pathUnit };
		Tree[] trees = {
			BLBreachBehaviorLibrary.InstantiateTree(BLBreachBehaviorLibrary.TreeType.UnitCombatTree, unit),
			BLBreachBehaviorLibrary.InstantiateTree(BLBreachBehaviorLibrary.TreeType.PathAITest_UnitCombatTree, pathUnit)
		};
		for (int frame = 1; frame <= 6; frame++)
		{
			for (int i = 0; i < trees.Length; i++)
			{
				BehaveResult result = trees[i].Tick(agents[i], trees[i], null);
				Console.WriteLine("frame {0}: {1,-26} {2,-21} {3}", frame, trees[i].Name, (BLBreachBehaviorLibrary.ActionType)trees[i].LastTickedAction, result);
			}
		}
	}
}
