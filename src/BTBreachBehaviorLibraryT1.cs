/*
 * Runs a fixed behaviour tree that on each tick checks StunCheck, then runs AcquireTargetObject
 * and ApproachTargetObject, then ConfirmValidTarget and ExecuteSkillAttack. Private TickN/ResetN
 * pairs are the nodes. Leaf nodes call TickAgent, which routes an action id to a forward delegate
 * if one is set, else to the blueprint agent's Init/Tick methods, else to the agent's plain Tick.
 * The initN and rstN flags and the sequence index idx2 carry progress between ticks, so a Running
 * action resumes without re-running its init. A Reset that arrives during a tick waits until the
 * tick ends.
 */
using System;
using Behave.Runtime;
using Behave.Debugger;
using Object = System.Object;
using Core = Behave.Runtime.Core;

public class BTBreachBehaviorLibraryT1 : Tree
{
	/// <summary>
	/// Puts every node in its first-run state: init flags true, context and last-ticked ids
	/// Unknown, and no active component. It registers with the debugger before Init(agent), and
	/// turns agent methods into forward delegates only when reflectAgent is true.
	/// </summary>
	internal BTBreachBehaviorLibraryT1(IAgent agent, ICollection collection, bool reflectAgent)
	{
		m_Plugged = true;
		c2p0 = BLBreachBehaviorLibrary.ContextType.Unknown;
		init0 = true; init1 = true; init4 = true; init6 = true; init8 = true; 
		Core.Init();
		ActiveCollection = collection;
		ActiveContext = (int)BLBreachBehaviorLibrary.ContextType.Unknown;
		LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.Unknown;
		ActiveID = LastTicked = LastTickedAction;
		LastTickedDecorator = (int)BLBreachBehaviorLibrary.DecoratorType.Unknown;
		ActiveComponent = -1;
		TickInit = TickActive = false;
		// m_DidRegisterDebug gates Debugging.Update in SetActiveComponent, so a tree built by the
		// parameterless constructor never sends debugger updates.
		Debugging.Register(this,agent);
		m_DidRegisterDebug = true;
		Init(agent);
		if (reflectAgent)
		{
			ReflectForwards(agent);
		}
	}

	/// <summary>
	/// Overload choice follows the argument's static type. An agent typed as the blueprint class
	/// skips ReflectForwards, because TickAgent and ResetAgent already call its methods directly;
	/// any other IAgent goes through ReflectForwards.
	/// </summary>
	internal BTBreachBehaviorLibraryT1(IAgent agent, ICollection collection) : this(agent,collection,true) { }
	internal BTBreachBehaviorLibraryT1(BABreachBehaviorLibrary_UnitCombatBlueprint agent, ICollection collection) : this(agent,collection,false) { }

#region load-unload
	private bool m_Plugged = true;
	/// <summary>
	/// Only initialises Core: there is no debugger registration and no agent, and all nodes stay at
	/// their field defaults.
	/// </summary>
	internal BTBreachBehaviorLibraryT1()
	{
		Core.Init();
	}
	/// <summary>
	/// Context value pushed into ActiveContext each time the Tick2 sequence is entered; Reset sets
	/// it back to Unknown.
	/// </summary>
	public BLBreachBehaviorLibrary.ContextType c2p0 = BLBreachBehaviorLibrary.ContextType.Unknown;
	/// <summary>
	/// initN is true when leaf N must run its Init hook on its next TickAgent call. It is cleared
	/// while the action returns Running and set again by ResetN.
	/// </summary>
	private bool init0 = true;
	private bool init1 = true;
	private bool init4 = true;
	private bool init6 = true;
	private bool init8 = true;
	public override Type LibraryActions { get { return typeof(BLBreachBehaviorLibrary.ActionType); } }
	public override float Frequency { get { return 4f; } }
	public override string Name { get { return "UnitCombatTree"; } }
	public override string ToString() { return Name; }
	public override int DataSize { get { return 66; } }
	~BTBreachBehaviorLibraryT1()
	{
		Debugging.Unregister(this);
	}

	private bool m_DidRegisterDebug = false;
	public override bool DebugAvailable { get { return true; } }

	public override byte[] AssetData
	{
		get { return BLBreachBehaviorLibrary.TreeAssetData(1,this); }
	}

	/// <summary>
	/// Breakpoint checks in the TickN methods clear this flag. While it is false, a breakpoint no
	/// longer pauses the tree and the node runs on.
	/// </summary>
	public override bool Plugged
	{
		get { return m_Plugged; }
		set { m_Plugged = value; }
	}
#endregion load-unload

#region tick-reset
	/// <summary>
	/// Records the node being ticked for the debugger; Debugging.Update runs only for trees
	/// registered in the main constructor.
	/// </summary>
	private void SetActiveComponent(int id)
	{
		ActiveComponent = id;
		ActiveReferenceTree = null;
		if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0)
		{ Debugging.RegisterReferenceTree(ActiveReferenceTree); }
		if (m_DidRegisterDebug) { Debugging.Update(this); }
	}

	/// <summary>
	/// Exposes agent and data through ActiveAgent and ActiveData only while the root node runs.
	/// TickActive makes any Reset that arrives mid-tick set ResetRequest instead. That reset then
	/// runs here after the state is cleared, so a full tree reset never happens while Tick7 is
	/// still on the stack.
	/// </summary>
	public override BehaveResult Tick(IAgent agent, Tree sender, Object data)
	{
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		LastTickTime = Resources.Time;
		BehaveResult result = Tick7(sender);
		ActiveData = null;
		ActiveAgent = null;
		TickActive = false;
		if (ResetRequest)
		{
			Reset(agent,sender,data);
		}
		return result;
	}

	/// <summary>
	/// Outside a tick, this resets the whole tree through Reset7, which descends only into nodes
	/// whose rst flag shows they were entered. It then returns the context and last-ticked ids to
	/// Unknown.
	/// </summary>
	public override void Reset(IAgent agent, Tree sender, Object data)
	{
		if (TickActive)
		{
			ResetRequest = true;
			return;
		}
		ResetRequest = false;
		ActiveAgent = agent;
		ActiveData = data;
		Reset7(sender);
		ActiveData = null;
		ActiveAgent = null;
		LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.Unknown;
		LastTickedDecorator = (int)BLBreachBehaviorLibrary.DecoratorType.Unknown;
		ActiveContext = (int)BLBreachBehaviorLibrary.ContextType.Unknown;
		c2p0 = BLBreachBehaviorLibrary.ContextType.Unknown;
	}

	/// <summary>
	/// Runs one action for a leaf node. With init true, the init hook runs first; a Failure from it
	/// skips the tick hook and Failure is returned. Each hook is looked up in order: the delegate
	/// from SetInitForward or SetTickForward, then the blueprint agent's method, then (tick only)
	/// the agent's plain Tick. With no init delegate and a non-blueprint agent, the init step
	/// leaves result at Success.
	/// </summary>
	public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
	{
		BehaveResult result = BehaveResult.Success;
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		switch (id)
		{
			case (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject:
			{
				if (init)
				{
					if (AIFAcquireTargetObject != null) { result = AIFAcquireTargetObject(sender); }
					else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).InitAcquireTargetObjectAction(sender); }
					if (result == BehaveResult.Failure) { break; }
				}
				if (ATFAcquireTargetObject != null) { result = ATFAcquireTargetObject(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).TickAcquireTargetObjectAction(sender); }
				else { result = sender.ActiveAgent.Tick(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject:
			{
				if (init)
				{
					if (AIFApproachTargetObject != null) { result = AIFApproachTargetObject(sender); }
					else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).InitApproachTargetObjectAction(sender); }
					if (result == BehaveResult.Failure) { break; }
				}
				if (ATFApproachTargetObject != null) { result = ATFApproachTargetObject(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).TickApproachTargetObjectAction(sender); }
				else { result = sender.ActiveAgent.Tick(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget:
			{
				if (init)
				{
					if (AIFConfirmValidTarget != null) { result = AIFConfirmValidTarget(sender); }
					else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).InitConfirmValidTargetAction(sender); }
					if (result == BehaveResult.Failure) { break; }
				}
				if (ATFConfirmValidTarget != null) { result = ATFConfirmValidTarget(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).TickConfirmValidTargetAction(sender); }
				else { result = sender.ActiveAgent.Tick(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack:
			{
				if (init)
				{
					if (AIFExecuteSkillAttack != null) { result = AIFExecuteSkillAttack(sender); }
					else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).InitExecuteSkillAttackAction(sender); }
					if (result == BehaveResult.Failure) { break; }
				}
				if (ATFExecuteSkillAttack != null) { result = ATFExecuteSkillAttack(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).TickExecuteSkillAttackAction(sender); }
				else { result = sender.ActiveAgent.Tick(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.StunCheck:
			{
				if (init)
				{
					if (AIFStunCheck != null) { result = AIFStunCheck(sender); }
					else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).InitStunCheckAction(sender); }
					if (result == BehaveResult.Failure) { break; }
				}
				if (ATFStunCheck != null) { result = ATFStunCheck(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { result = ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).TickStunCheckAction(sender); }
				else { result = sender.ActiveAgent.Tick(sender); }
				break;
			}
			// Unknown ids log an error and yield Failure, which the calling leaf handles like an
			// action failure.
			default:
			{ Resources.LogError("Tree evaluation error: Invalid ID: "+id); result = BehaveResult.Failure; break; }
		}
		// Clears the per-call parameters so nothing from this action carries into the next
		// TickAgent call.
		ActiveID = -1;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = default(float);
		// A debugger override for this action name replaces whatever the action returned,
		// including a Failure from its init hook.
		if (BLBreachBehaviorLibrary.IsAction(id))
		{
			string actionName = ((BLBreachBehaviorLibrary.ActionType)id).ToString();
			if (Debugging.HasOverride(sender,actionName)) { result = Debugging.GetOverride(sender, actionName); }
		}
		return result;
	}

	/// <summary>
	/// Uses the same lookup order as TickAgent but for reset hooks: the reset delegate, then the
	/// blueprint's Reset…Action method, then the agent's plain Reset. Ids not listed match no case
	/// and reset nothing.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
	{
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		switch (id)
		{
			case (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject:
			{
				if (ARFAcquireTargetObject != null) { ARFAcquireTargetObject(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).ResetAcquireTargetObjectAction(sender); }
				else { sender.ActiveAgent.Reset(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject:
			{
				if (ARFApproachTargetObject != null) { ARFApproachTargetObject(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).ResetApproachTargetObjectAction(sender); }
				else { sender.ActiveAgent.Reset(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget:
			{
				if (ARFConfirmValidTarget != null) { ARFConfirmValidTarget(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).ResetConfirmValidTargetAction(sender); }
				else { sender.ActiveAgent.Reset(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack:
			{
				if (ARFExecuteSkillAttack != null) { ARFExecuteSkillAttack(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).ResetExecuteSkillAttackAction(sender); }
				else { sender.ActiveAgent.Reset(sender); }
				break;
			}
			case (int)BLBreachBehaviorLibrary.ActionType.StunCheck:
			{
				if (ARFStunCheck != null) { ARFStunCheck(sender); }
				else if (sender.ActiveAgent is BABreachBehaviorLibrary_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_UnitCombatBlueprint)sender.ActiveAgent).ResetStunCheckAction(sender); }
				else { sender.ActiveAgent.Reset(sender); }
				break;
			}
		}
		ActiveID = -1;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = default(float);
	}
	#endregion tick-reset

	#region forwards
	/// <summary>
	/// Per-action delegates: AIF run on init, ATF on each tick, ARF on reset. A null slot falls
	/// back to the agent's methods in TickAgent and ResetAgent.
	/// </summary>
	private TickForward AIFAcquireTargetObject;
	private TickForward ATFAcquireTargetObject;
	private ResetForward ARFAcquireTargetObject;
	private TickForward AIFApproachTargetObject;
	private TickForward ATFApproachTargetObject;
	private ResetForward ARFApproachTargetObject;
	private TickForward AIFConfirmValidTarget;
	private TickForward ATFConfirmValidTarget;
	private ResetForward ARFConfirmValidTarget;
	private TickForward AIFExecuteSkillAttack;
	private TickForward ATFExecuteSkillAttack;
	private ResetForward ARFExecuteSkillAttack;
	private TickForward AIFStunCheck;
	private TickForward ATFStunCheck;
	private ResetForward ARFStunCheck;
	/// <summary>
	/// rstN is set when node N is entered and cleared by ResetN. Resetting an untouched subtree
	/// therefore does nothing, and no action gets a ResetAgent call it was never ticked for.
	/// </summary>
	private bool rst0;
	private bool rst1;
	/// <summary>
	/// Child of the Tick2 sequence to run next: 0 is the acquire/approach pair and 1 is the
	/// confirm/attack pair. It is kept across ticks so a Running child resumes in place.
	/// </summary>
	private int idx2;
	private bool rst2;
	private bool rst3;
	private bool rst4;
	private bool rst5;
	private bool rst6;
	private bool rst7;
	private bool rst8;
	/// <summary>
	/// The ids are the ActionType values, the same ids passed to ReflectForwards. Any other id
	/// returns false and leaves the delegates unchanged.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward)
	{
		switch (id)
		{
			case (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject: { AIFAcquireTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject: { AIFApproachTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget: { AIFConfirmValidTarget = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack: { AIFExecuteSkillAttack = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.StunCheck: { AIFStunCheck = forward; break; }
			default: { return false; }
		}
		return true;
	}

	/// <summary>
	/// Follows the same id rules as SetInitForward but replaces the per-tick delegate; a null
	/// forward restores the agent fallback in TickAgent.
	/// </summary>
	public override bool SetTickForward(int id, TickForward forward)
	{
		switch (id)
		{
			case (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject: { ATFAcquireTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject: { ATFApproachTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget: { ATFConfirmValidTarget = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack: { ATFExecuteSkillAttack = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.StunCheck: { ATFStunCheck = forward; break; }
			default: { return false; }
		}
		return true;
	}

	/// <summary>
	/// Same id rules again for the delegate ResetAgent calls; a null forward restores the agent
	/// fallback.
	/// </summary>
	public override bool SetResetForward(int id, ResetForward forward)
	{
		switch (id)
		{
			case (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject: { ARFAcquireTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject: { ARFApproachTargetObject = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget: { ARFConfirmValidTarget = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack: { ARFExecuteSkillAttack = forward; break; }
			case (int)BLBreachBehaviorLibrary.ActionType.StunCheck: { ARFStunCheck = forward; break; }
			default: { return false; }
		}
		return true;
	}

	/// <summary>
	/// Passes each of the fifteen delegate slots with target to Resources.ClearDelegate; any slot
	/// left null falls back to the agent's methods.
	/// </summary>
	public override void ResetForwards(System.Object target)
	{
		Resources.ClearDelegate<TickForward>(ref AIFAcquireTargetObject, target);
		Resources.ClearDelegate<TickForward>(ref ATFAcquireTargetObject, target);
		Resources.ClearDelegate<ResetForward>(ref ARFAcquireTargetObject, target);
		Resources.ClearDelegate<TickForward>(ref AIFApproachTargetObject, target);
		Resources.ClearDelegate<TickForward>(ref ATFApproachTargetObject, target);
		Resources.ClearDelegate<ResetForward>(ref ARFApproachTargetObject, target);
		Resources.ClearDelegate<TickForward>(ref AIFConfirmValidTarget, target);
		Resources.ClearDelegate<TickForward>(ref ATFConfirmValidTarget, target);
		Resources.ClearDelegate<ResetForward>(ref ARFConfirmValidTarget, target);
		Resources.ClearDelegate<TickForward>(ref AIFExecuteSkillAttack, target);
		Resources.ClearDelegate<TickForward>(ref ATFExecuteSkillAttack, target);
		Resources.ClearDelegate<ResetForward>(ref ARFExecuteSkillAttack, target);
		Resources.ClearDelegate<TickForward>(ref AIFStunCheck, target);
		Resources.ClearDelegate<TickForward>(ref ATFStunCheck, target);
		Resources.ClearDelegate<ResetForward>(ref ARFStunCheck, target);
	}

	/// <summary>
	/// A null target leaves the delegates unchanged. Each name string is the suffix the blueprint
	/// uses for its Init, Tick and Reset methods, e.g. AcquireTargetObjectAction.
	/// </summary>
	public override void ReflectForwards(System.Object target)
	{
		if (target == null) { return; }
		ReflectForwards(target,(int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject,"AcquireTargetObjectAction");
		ReflectForwards(target,(int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject,"ApproachTargetObjectAction");
		ReflectForwards(target,(int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget,"ConfirmValidTargetAction");
		ReflectForwards(target,(int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack,"ExecuteSkillAttackAction");
		ReflectForwards(target,(int)BLBreachBehaviorLibrary.ActionType.StunCheck,"StunCheckAction");
	}
	#endregion forwards

	/// <summary>
	/// Leaf for ExecuteSkillAttack; every leaf follows this pattern. It marks itself entered,
	/// pauses at a debugger breakpoint if plugged, and ticks the action with its init flag. On
	/// Success or Failure it resets itself, so the next entry starts with init again.
	/// </summary>
	private BehaveResult Tick0(Tree sender)
	{
		rst0 = true;
		SetActiveComponent(0);
		// The first hit unplugs the tree and returns Running, pausing here. Once the tree is
		// unplugged, the same check lets the node run.
		if (Debugging.ShouldBreak(this,0))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack,init0,sender,string.Empty,default(float));
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack;
		// Only Running matters here, since Success and Failure both pass through Reset0, which
		// sets init0 back to true. Example: first call Running gives init0 false, so the next tick
		// skips the init hook; a later Success restores init0 to true.
		init0 = result != BehaveResult.Running;
		switch(result)
		{
			case BehaveResult.Success: { Reset0(sender); return BehaveResult.Success; }
			case BehaveResult.Failure: { Reset0(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	/// <summary>
	/// Does nothing unless the node was entered since its last reset; otherwise it restores init0
	/// and tells the action to reset.
	/// </summary>
	private void Reset0(Tree sender)
	{
		if (!rst0) { return; }
		init0 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack,sender,string.Empty,default(float));
		rst0 = false;
	}

	/// <summary>
	/// Leaf for ApproachTargetObject, same pattern as Tick0.
	/// </summary>
	private BehaveResult Tick1(Tree sender)
	{
		rst1 = true;
		SetActiveComponent(1);
		if (Debugging.ShouldBreak(this,1))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject,init1,sender,string.Empty,default(float));
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject;
		init1 = result != BehaveResult.Running;
		switch(result)
		{
			case BehaveResult.Success: { Reset1(sender); return BehaveResult.Success; }
			case BehaveResult.Failure: { Reset1(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	private void Reset1(Tree sender)
	{
		if (!rst1) { return; }
		init1 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject,sender,string.Empty,default(float));
		rst1 = false;
	}

	/// <summary>
	/// Sequence over Tick5 (acquire, approach) and Tick3 (confirm, attack), resuming at idx2. On a
	/// child's Success it advances idx2 and recurses, so the next child runs in the same tick.
	/// Example: idx2 0 and Tick5 Success give idx2 1, and Tick2 calls Tick3. If Tick3 returns
	/// Running, Running is returned with idx2 still 1, so the next tick goes straight to Tick3.
	/// </summary>
	private BehaveResult Tick2(Tree sender)
	{
		rst2 = true;
		SetActiveComponent(2);
		// Set on every entry, including the recursive call made after a child succeeds.
		sender.ActiveContext = (int)c2p0;
		if (Debugging.ShouldBreak(this,2))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result;
		switch(idx2)
		{
			case 0: { result = Tick5(sender); break; }
			case 1: { result = Tick3(sender); break; }
			// An idx2 outside 0..1 counts as a finished sequence.
			default: { Reset2(sender); return BehaveResult.Success; }
		}
		switch(result)
		{
			case BehaveResult.Success:
			{
				// After the second child succeeds, idx2 reaches 2 and the sequence resets and
				// succeeds.
				if (++idx2 >= 2) { Reset2(sender); return BehaveResult.Success; }
				switch (idx2-1)
				{
					case 0: { return Tick2(sender); }
					case 1: { return Tick2(sender); }
					default: { return BehaveResult.Running; }
				}
			}
			case BehaveResult.Failure: { Reset2(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	/// <summary>
	/// Rewinds the sequence to its first child and resets both children; each child's rst flag
	/// decides whether it does anything.
	/// </summary>
	private void Reset2(Tree sender)
	{
		if (!rst2) { return; }
		idx2 = 0;
		Reset5(sender);
		Reset3(sender);
		rst2 = false;
	}

	/// <summary>
	/// Two-step sequence with no stored index. ConfirmValidTarget is ticked on every call, and
	/// ExecuteSkillAttack runs only in a call where the check succeeds, so a Running attack is
	/// re-checked on each tick. If the check later fails, Reset3 also resets the attack in
	/// progress.
	/// </summary>
	private BehaveResult Tick3(Tree sender)
	{
		rst3 = true;
		SetActiveComponent(3);
		if (Debugging.ShouldBreak(this,3))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		switch (Tick4(sender))
		{
			case BehaveResult.Failure: { Reset3(sender); return BehaveResult.Failure; }
			case BehaveResult.Running: { return BehaveResult.Running; }
			default: { return Tick0(sender); }
		}
	}

	private void Reset3(Tree sender)
	{
		if (!rst3) { return; }
		Reset0(sender);
		Reset4(sender);
		rst3 = false;
	}

	/// <summary>
	/// Leaf for ConfirmValidTarget, same pattern as Tick0.
	/// </summary>
	private BehaveResult Tick4(Tree sender)
	{
		rst4 = true;
		SetActiveComponent(4);
		if (Debugging.ShouldBreak(this,4))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget,init4,sender,string.Empty,default(float));
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget;
		init4 = result != BehaveResult.Running;
		switch(result)
		{
			case BehaveResult.Success: { Reset4(sender); return BehaveResult.Success; }
			case BehaveResult.Failure: { Reset4(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	private void Reset4(Tree sender)
	{
		if (!rst4) { return; }
		init4 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.ConfirmValidTarget,sender,string.Empty,default(float));
		rst4 = false;
	}

	/// <summary>
	/// Same shape as Tick3: AcquireTargetObject runs again on each call before
	/// ApproachTargetObject, and a failed acquire resets an approach in progress.
	/// </summary>
	private BehaveResult Tick5(Tree sender)
	{
		rst5 = true;
		SetActiveComponent(5);
		if (Debugging.ShouldBreak(this,5))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		switch (Tick6(sender))
		{
			case BehaveResult.Failure: { Reset5(sender); return BehaveResult.Failure; }
			case BehaveResult.Running: { return BehaveResult.Running; }
			default: { return Tick1(sender); }
		}
	}

	private void Reset5(Tree sender)
	{
		if (!rst5) { return; }
		Reset1(sender);
		Reset6(sender);
		rst5 = false;
	}

	/// <summary>
	/// Leaf for AcquireTargetObject, same pattern as Tick0.
	/// </summary>
	private BehaveResult Tick6(Tree sender)
	{
		rst6 = true;
		SetActiveComponent(6);
		if (Debugging.ShouldBreak(this,6))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject,init6,sender,string.Empty,default(float));
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject;
		init6 = result != BehaveResult.Running;
		switch(result)
		{
			case BehaveResult.Success: { Reset6(sender); return BehaveResult.Success; }
			case BehaveResult.Failure: { Reset6(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	private void Reset6(Tree sender)
	{
		if (!rst6) { return; }
		init6 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject,sender,string.Empty,default(float));
		rst6 = false;
	}

	/// <summary>
	/// Root node; StunCheck runs on every tick before the rest of the tree. Its Failure resets the
	/// whole tree and is returned, its Running pauses everything below, and its Success hands back
	/// the result of Tick2 unchanged.
	/// </summary>
	private BehaveResult Tick7(Tree sender)
	{
		rst7 = true;
		SetActiveComponent(7);
		if (Debugging.ShouldBreak(this,7))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		switch (Tick8(sender))
		{
			case BehaveResult.Failure: { Reset7(sender); return BehaveResult.Failure; }
			case BehaveResult.Running: { return BehaveResult.Running; }
			default: { return Tick2(sender); }
		}
	}

	/// <summary>
	/// Reached from Reset for a full reset; both subtrees are reset before rst7 is cleared.
	/// </summary>
	private void Reset7(Tree sender)
	{
		if (!rst7) { return; }
		Reset2(sender);
		Reset8(sender);
		rst7 = false;
	}

	/// <summary>
	/// Leaf for StunCheck, same pattern as Tick0; because it reset on its last Success, its init
	/// hook runs again on every tick.
	/// </summary>
	private BehaveResult Tick8(Tree sender)
	{
		rst8 = true;
		SetActiveComponent(8);
		if (Debugging.ShouldBreak(this,8))
		{
			bool plugged = sender.Plugged; sender.Plugged = false;
			if (plugged) { return BehaveResult.Running; }
		}
		BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.StunCheck,init8,sender,string.Empty,default(float));
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.StunCheck;
		init8 = result != BehaveResult.Running;
		switch(result)
		{
			case BehaveResult.Success: { Reset8(sender); return BehaveResult.Success; }
			case BehaveResult.Failure: { Reset8(sender); return BehaveResult.Failure; }
			default: { return BehaveResult.Running; }
		}
	}

	/// <summary>
	/// Restores init8 and resets StunCheck, only if it was entered since its last reset.
	/// </summary>
	private void Reset8(Tree sender)
	{
		if (!rst8) { return; }
		init8 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.StunCheck,sender,string.Empty,default(float));
		rst8 = false;
	}

}
