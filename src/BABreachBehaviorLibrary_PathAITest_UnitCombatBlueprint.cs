/*
 * Base agent for the combat tree, with a do-nothing default for every hook. Init hooks and the
 * plain Tick return Success, each Tick hook calls Tick, and each Reset hook calls Reset. A
 * subclass that overrides only Tick or Reset therefore changes every action at once.
 */
using UnityEngine;
using Behave.Runtime;
using Tree = Behave.Runtime.Tree;

public abstract class BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint : MonoBehaviour, IAgent
{
	private static BLBreachBehaviorLibrary.TreeType[] supportedTrees = new BLBreachBehaviorLibrary.TreeType[] { BLBreachBehaviorLibrary.TreeType.PathAITest_UnitCombatTree };

	public virtual BehaveResult Tick(Tree sender) { return BehaveResult.Success; }

	public virtual void Reset(Tree sender) { }

	/// <summary>
	/// Picks the first id; an empty ids array throws IndexOutOfRangeException.
	/// </summary>
	public virtual int SelectTopPriority(Tree sender, params int[] ids) { return ids[0]; }

	public virtual BehaveResult InitAcquireTargetObjectAction(Tree sender) { return BehaveResult.Success; }

	public virtual BehaveResult TickAcquireTargetObjectAction(Tree sender) { return Tick(sender); }

	public virtual void ResetAcquireTargetObjectAction(Tree sender) { Reset(sender); }

	public virtual BehaveResult InitApproachTargetObjectAction(Tree sender) { return BehaveResult.Success; }

	public virtual BehaveResult TickApproachTargetObjectAction(Tree sender) { return Tick(sender); }

	public virtual void ResetApproachTargetObjectAction(Tree sender) { Reset(sender); }

	public virtual BehaveResult InitExecuteSkillAttackAction(Tree sender) { return BehaveResult.Success; }

	public virtual BehaveResult TickExecuteSkillAttackAction(Tree sender) { return Tick(sender); }

	public virtual void ResetExecuteSkillAttackAction(Tree sender) { Reset(sender); }

	/// <summary>
	/// Returns the shared static array itself, so a change to it is seen by every caller.
	/// </summary>
	public static BLBreachBehaviorLibrary.TreeType[] SupportedTrees { get { return supportedTrees; } }
}
