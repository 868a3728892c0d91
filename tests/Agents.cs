using System;
using System.Collections.Generic;
using Behave.Runtime;

/// <summary>
/// Test agents that record, by action name, which handlers the trees call. The action is read from
/// the tree's ActiveID, which TickAgent and ResetAgent set before calling a handler.
/// </summary>
public static class Record
{
	public static string Action(Tree sender)
	{
		return ((BLBreachBehaviorLibrary.ActionType)sender.ActiveID).ToString();
	}

	public static BehaveResult Result(Dictionary<string, BehaveResult> results, string action)
	{
		BehaveResult result;
		return results.TryGetValue(action, out result) ? result : BehaveResult.Success;
	}
}

public class UnitAgent : BABreachBehaviorLibrary_UnitCombatBlueprint
{
	public readonly List<string> Ticks = new List<string>();
	public readonly List<string> Resets = new List<string>();
	public readonly Dictionary<string, BehaveResult> Results = new Dictionary<string, BehaveResult>();
	public BehaveResult ApproachInit = BehaveResult.Success;
	public int ApproachInits;
	public Action<Tree> OnTick;

	public override BehaveResult Tick(Tree sender)
	{
		string action = Record.Action(sender);
		Ticks.Add(action);
		if (OnTick != null) { OnTick(sender); }
		return Record.Result(Results, action);
	}

	public override void Reset(Tree sender)
	{
		Resets.Add(Record.Action(sender));
	}

	public override BehaveResult InitApproachTargetObjectAction(Tree sender)
	{
		ApproachInits++;
		return ApproachInit;
	}
}

public class PathAgent : BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint
{
	public readonly List<string> Ticks = new List<string>();
	public readonly Dictionary<string, BehaveResult> Results = new Dictionary<string, BehaveResult>();

	public override BehaveResult Tick(Tree sender)
	{
		string action = Record.Action(sender);
		Ticks.Add(action);
		return Record.Result(Results, action);
	}
}

/// <summary>
/// An agent that is no blueprint: the trees reach its handlers by reflection only.
/// </summary>
public class PlainAgent : IAgent
{
	public readonly List<string> Calls = new List<string>();

	public BehaveResult Tick(Tree sender) { Calls.Add("Tick " + Record.Action(sender)); return BehaveResult.Success; }

	public void Reset(Tree sender) { Calls.Add("Reset " + Record.Action(sender)); }

	public BehaveResult TickStunCheckAction(Tree sender) { Calls.Add("TickStunCheckAction"); return BehaveResult.Success; }

	public void ResetStunCheckAction(Tree sender) { Calls.Add("ResetStunCheckAction"); }

	public BehaveResult InitApproachTargetObjectAction(Tree sender) { Calls.Add("InitApproachTargetObjectAction"); return BehaveResult.Success; }
}

/// <summary>
/// Owner of forward delegates, to tell which forwards ResetForwards removes.
/// </summary>
public class ForwardOwner
{
	public readonly List<string> Calls;
	public readonly string Name;

	public ForwardOwner(string name, List<string> calls) { Name = name; Calls = calls; }

	public BehaveResult Tick(Tree sender) { Calls.Add(Name + " " + Record.Action(sender)); return BehaveResult.Success; }
}
