/*
 * Supplies default callbacks for the unit combat behavior tree, as a Unity component meant to be
 * subclassed. Each of the five actions has an Init, Tick and Reset handler: Init succeeds at once,
 * while Tick and Reset forward to the shared Tick and Reset. Overriding just those two shared
 * methods changes every action a subclass leaves alone.
 */
using UnityEngine;
using Behave.Runtime;
using Tree = Behave.Runtime.Tree;

public abstract class BABreachBehaviorLibrary_UnitCombatBlueprint : MonoBehaviour, IAgent {
	/// <summary>
	/// Only UnitCombatTree is listed as a tree this agent serves.
	/// </summary>
	static private BLBreachBehaviorLibrary.TreeType[] supportedTrees = new BLBreachBehaviorLibrary.TreeType[]{BLBreachBehaviorLibrary.TreeType.UnitCombatTree};
	public static BLBreachBehaviorLibrary.TreeType[] SupportedTrees { get { return supportedTrees; } }

	public virtual BehaveResult Tick(Tree sender) {
		return BehaveResult.Success;
	}

	public virtual void Reset(Tree sender) {
	}

	/// <summary>
	/// Picks the first id given, so argument order sets priority, and an empty ids array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public virtual int SelectTopPriority(Tree sender, params int[] ids) {
		return ids[0];
	}

	public virtual BehaveResult InitAcquireTargetObjectAction(Tree sender) {
		return BehaveResult.Success;
	}
	
	public virtual BehaveResult TickAcquireTargetObjectAction(Tree sender) {
		return Tick(sender);
	}
	
	public virtual void ResetAcquireTargetObjectAction(Tree sender) {
		Reset(sender);
	}

	public virtual BehaveResult InitApproachTargetObjectAction(Tree sender) {
		return BehaveResult.Success;
	}
	
	public virtual BehaveResult TickApproachTargetObjectAction(Tree sender) {
		return Tick(sender);
	}
	
	public virtual void ResetApproachTargetObjectAction(Tree sender) {
		Reset(sender);
	}

	public virtual BehaveResult InitConfirmValidTargetAction(Tree sender) {
		return BehaveResult.Success;
	}
	
	public virtual BehaveResult TickConfirmValidTargetAction(Tree sender) {
		return Tick(sender);
	}
	
	public virtual void ResetConfirmValidTargetAction(Tree sender) {
		Reset(sender);
	}

	public virtual BehaveResult InitExecuteSkillAttackAction(Tree sender) {
		return BehaveResult.Success;
	}
	
	public virtual BehaveResult TickExecuteSkillAttackAction(Tree sender) {
		return Tick(sender);
	}
	
	public virtual void ResetExecuteSkillAttackAction(Tree sender) {
		Reset(sender);
	}

	public virtual BehaveResult InitStunCheckAction(Tree sender) {
		return BehaveResult.Success;
	}
	
	public virtual BehaveResult TickStunCheckAction(Tree sender) {
		return Tick(sender);
	}
	
	/// <summary>
	/// Like the other actions' Reset handlers, this stays a no-op unless Reset or this method is
	/// overridden.
	/// </summary>
	public virtual void ResetStunCheckAction(Tree sender) {
		Reset(sender);
	}
}
