/*
 * Maps tree-type enums to concrete behaviour-tree classes and runs one of them, a three-step
 * sequence of agent actions. The static library lazily holds a single instance whose dictionaries
 * cache embedded byte resources per tree or collection index. Its InstantiateTree overloads pick a
 * tree class by TreeType, and wire agent methods by reflection when the agent is passed as a plain
 * IAgent. The tree's Tick sets the active agent and data and runs the root sequence Tick0, which
 * steps through Tick1 to Tick3. Each step calls back into TickAgent, which routes an action id to
 * a forward delegate or to the blueprint agent's Init and Tick methods, while the rstN and initN
 * flags track which steps need resetting or re-initialising.
 */
using System;
using System.Collections.Generic;
using Behave.Runtime;
using System.Reflection;

/// <summary>
/// Static entry point; all shared state lives on the object returned by Instance.
/// </summary>
public class BLBreachBehaviorLibrary {

	#region Constants
	/// <summary>
	/// Ids across these enums run from 1 to 14 without overlap, so a bare int id tells which kind
	/// it is; IsAction and IsDecorator test those ranges.
	/// </summary>
	public enum TreeType {
		PathAITest_UnitCombatTree = 1,
		UnitCombatTree = 2,
		Unknown = 3,
	}

	public enum CollectionType {
		Unknown = 5,
	}

	public enum RecordType {
		Unknown = 4,
	}

	public enum ContextType {
		Unknown = 6,
	}

	public enum PriorityType {
		Unknown = 7,
	}

	/// <summary>
	/// Values 8 to 13 are the action ids passed to TickAgent and ResetAgent;
	/// BTBreachBehaviorLibraryT0 below has cases for 8, 9 and 11.
	/// </summary>
	public enum ActionType {
		AcquireTargetObject = 8,
		ApproachTargetObject = 9,
		ConfirmValidTarget = 10,
		ExecuteSkillAttack = 11,
		StunCheck = 12,
		Unknown = 13,
	}

	public enum DecoratorType {
		Unknown = 14,
	}
	#endregion

	#region Singleton
	private static BLBreachBehaviorLibrary instance;
	/// <summary>
	/// Created on first access; the two asset caches below live on this object.
	/// </summary>
	private static BLBreachBehaviorLibrary Instance {
		get {
			if (instance == null) {
				instance = new BLBreachBehaviorLibrary();
			}
			return instance;
		}
	}

	/// <summary>
	/// Keyed by tree index, filled at most once per index by TreeAssetData and never cleared in
	/// this class.
	/// </summary>
	private Dictionary<int, byte[]> treeData = new Dictionary<int, byte[]>();
	
	private Dictionary<int, byte[]> collectionData = new Dictionary<int, byte[]>();

	/// <summary>
	/// On the first request for an index, loads the resource named by appending the index to the
	/// tree prefix from the executing assembly, so index 0 reads BLBreachBehaviorLibraryT0; later
	/// calls return the cached array.
	/// </summary>
	public static byte[] TreeAssetData(int treeIDX, Tree tree) {
		if (!Instance.treeData.ContainsKey(treeIDX)) {
			Instance.treeData[treeIDX] = Behave.Runtime.Resources.GetByteResource("BLBreachBehaviorLibraryT"+treeIDX, Assembly.GetExecutingAssembly());
		}// end if
		return Instance.treeData[treeIDX];
	}

	/// <summary>
	/// Same caching scheme as TreeAssetData, using the C prefix for collection resources.
	/// </summary>
	public static byte[] CollectionAssetData(int collectionIDX, IDebugCollection collection) {
		if (!Instance.collectionData.ContainsKey(collectionIDX)) {
			Instance.collectionData[collectionIDX] = Behave.Runtime.Resources.GetByteResource("BLBreachBehaviorLibraryC"+collectionIDX, Assembly.GetExecutingAssembly());
		}// end if
		return Instance.collectionData[collectionIDX];
	}
	#endregion
	

	#region InstantiateTree
	/// <summary>
	/// The typed overloads reach constructors that skip reflection, since the agent's blueprint
	/// type is already known.
	/// </summary>
	public static Tree InstantiateTree(TreeType treeType, BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint agent) {
		return InstantiateTree(treeType, agent, null);
	}
	/// <summary>
	/// Only PathAITest_UnitCombatTree is matched directly here, and the cast in the default arm
	/// forces the IAgent overload. For example, UnitCombatTree with this agent builds
	/// BTBreachBehaviorLibraryT1 with reflection on.
	/// </summary>
	public static Tree InstantiateTree(TreeType treeType, BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint agent, ICollection collection) {
		switch(treeType){
		case TreeType.PathAITest_UnitCombatTree:
			return new BTBreachBehaviorLibraryT0(agent, collection);
		default:
			return InstantiateTree(treeType, (IAgent)agent);
		}// end switch
	}

	public static Tree InstantiateTree(TreeType treeType, BABreachBehaviorLibrary_UnitCombatBlueprint agent) {
		return InstantiateTree(treeType, agent, null);
	}
	/// <summary>
	/// UnitCombatTree is built here without reflection; any other type takes the IAgent path, which
	/// reflects forwards onto the agent.
	/// </summary>
	public static Tree InstantiateTree(TreeType treeType, BABreachBehaviorLibrary_UnitCombatBlueprint agent, ICollection collection) {
		switch(treeType){
		case TreeType.UnitCombatTree:
			return new BTBreachBehaviorLibraryT1(agent, collection);
		default:
			return InstantiateTree(treeType, (IAgent)agent);
		}// end switch
	}

	public static Tree InstantiateTree(TreeType treeType, IAgent agent) {
		return InstantiateTree(treeType, agent, null); 
	}

	/// <summary>
	/// Generic path: both constructors used here pass reflectAgent true, and Unknown yields null.
	/// </summary>
	public static Tree InstantiateTree(TreeType treeType, IAgent agent, ICollection collection) {
		
		switch(treeType){
		case TreeType.PathAITest_UnitCombatTree:
			return new BTBreachBehaviorLibraryT0(agent, collection);
		case TreeType.UnitCombatTree:
			return new BTBreachBehaviorLibraryT1(agent, collection);
		default: return null;
		}// end switch
	}
	#endregion
	
	#region InstantiateCollection
	public static ICollection InstantiateCollection(CollectionType collectionType) {
		return InstantiateCollection(collectionType, null); /* no fallback: return null */	
	}

	/// <summary>
	/// The switch has only a default arm, so every collectionType yields null.
	/// </summary>
	public static ICollection InstantiateCollection(CollectionType collectionType, ICollection fallbackCollection) {
		switch(collectionType){
		default: return null;
		}// end switch
	}
	#endregion

	#region SetForwards
	/* ICollection interface accessable functions */
	public static bool SetGetForward(ICollection collection, int id, GetForward forward){
		return false;
	}

	public static bool SetSetForward(ICollection collection, int id, SetForward forward){
		return false;
	}
	#endregion

	#region ResetForwards
	public static bool ResetForwards(ICollection collection) {
		return ResetForwards(collection, null);
	}
	public static bool ResetForwards(ICollection collection, object target) {
		return false;
	}
	#endregion
	
	#region ReflectForwards
	public static bool ReflectForwards(ICollection collection, object target){
		return false;
	}
	#endregion

	#region Helper Functions
	/* Helper Functions */
	/* low level */
	public static TreeType Type(Tree tree) {
		// Maps a tree instance back to the enum used to build it; any other Tree subclass gives
		// Unknown.
		if (tree is BTBreachBehaviorLibraryT0) { return TreeType.PathAITest_UnitCombatTree; }
		if (tree is BTBreachBehaviorLibraryT1) { return TreeType.UnitCombatTree; }
		
		return TreeType.Unknown;
	}

	public static CollectionType Type(ICollection collection) {
		
		return CollectionType.Unknown;
	}

	
	/// <summary>
	/// A shared zero-length array, so SupportedRecords allocates nothing per call.
	/// </summary>
	static RecordType[] emptyRecords = new RecordType[0];
	public static RecordType[] SupportedRecords(ICollection collection) {
		return emptyRecords;
	}

	/* high level */
	public static bool DidInstantiate(ICollection collection) {
		return false;
	}

	/// <summary>
	/// True for instances of either tree class this library constructs, false for any other tree.
	/// </summary>
	public static bool DidInstantiate(Tree tree) {
		if (tree is BTBreachBehaviorLibraryT0) { return true; }
		if (tree is BTBreachBehaviorLibraryT1) { return true; }
		
		return false;
	}

	/// <summary>
	/// Matches the ActionType values 8 to 13, Unknown included: 7, which is PriorityType.Unknown,
	/// gives false and 13 gives true.
	/// </summary>
	public static bool IsAction(int id) {
		return (id > 7 && id <= 13);
	}

	/// <summary>
	/// Only 14, DecoratorType.Unknown, falls in this range.
	/// </summary>
	public static bool IsDecorator(int id) {
		return (id > 13 && id <= 14);
	}
	#endregion
}

/// <summary>
/// Tree for PathAITest_UnitCombatTree: a root sequence of AcquireTargetObject, ApproachTargetObject
/// and ExecuteSkillAttack.
/// </summary>
public class BTBreachBehaviorLibraryT0 : Tree {

	#region Fields
	bool m_DidRegisterDebug = false;
	/// <summary>
	/// Forward slots per action: AIF runs on the init tick, ATF on each tick and ARF on reset. A
	/// non-null slot takes precedence over the agent's own methods in TickAgent and ResetAgent.
	/// </summary>
	TickForward AIFAcquireTargetObject = null;
	TickForward ATFAcquireTargetObject = null;
	ResetForward ARFAcquireTargetObject = null;
	TickForward AIFApproachTargetObject = null;
	TickForward ATFApproachTargetObject = null;
	ResetForward ARFApproachTargetObject = null;
	TickForward AIFExecuteSkillAttack = null;
	TickForward ATFExecuteSkillAttack = null;
	ResetForward ARFExecuteSkillAttack = null;
	#endregion
	#region Initialization
	bool m_Plugged = true;
	
	#region Constructor
	/// <summary>
	/// Starts the active and last-ticked ids at the Unknown values and registers with the debugger
	/// before base.Init. It also sets every initN, so the first tick of each step runs its init
	/// handler.
	/// </summary>
	internal BTBreachBehaviorLibraryT0(IAgent agent, ICollection collection, bool reflectAgent) {
		m_Plugged = true;
		Behave.Runtime.Core.Init();
		ActiveCollection = collection;
		ActiveContext = (int)BLBreachBehaviorLibrary.ContextType.Unknown;
		int id = (int)BLBreachBehaviorLibrary.ActionType.Unknown;
		LastTickedAction = id;
		LastTicked = LastTickedPriority = ActiveID = id;
		LastTickedDecorator = (int)BLBreachBehaviorLibrary.DecoratorType.Unknown;
		ActiveComponent = -1;
		TickInit = TickActive = false;
		Behave.Debugger.Debugging.Register(this, agent);
		m_DidRegisterDebug = true;
		init1 = true;
		init2 = true;
		init3 = true;
		base.Init(agent);
		// Wires forwards by method name onto the agent; this is skipped for blueprint agents,
		// whose methods TickAgent calls directly.
		if (reflectAgent) { ReflectForwards(agent); }
	}

	internal BTBreachBehaviorLibraryT0(IAgent agent, ICollection collection) : this(agent, collection, true) {}
	internal BTBreachBehaviorLibraryT0(BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint agent, ICollection collection) : this(agent, collection, false) {}

	/// <summary>
	/// Does not register with the debugger, so m_DidRegisterDebug stays false and
	/// SetActiveComponent sends no debugger updates.
	/// </summary>
	internal BTBreachBehaviorLibraryT0() {
		Behave.Runtime.Core.Init();
	}
	#endregion
	
	#region PropertiesAndIndexers
	public override Type LibraryActions {
		get { return typeof(BLBreachBehaviorLibrary.ActionType); }
	}
	
	public override float Frequency { get { return 1.000000f; } }

	public override string Name { get { return "PathAITest_UnitCombatTree"; } }

	public override string ToString() {
		return Name;
	}

	public override int DataSize { get { return 53; } }

	/// <summary>
	/// Pairs with the Register call in the main constructor.
	/// </summary>
	~BTBreachBehaviorLibraryT0() { Behave.Debugger.Debugging.Unregister(this); }

	public override bool DebugAvailable { get { return true; } }

	/// <summary>
	/// Index 0 selects this tree's resource through the library cache.
	/// </summary>
	public override byte[] AssetData { get { return BLBreachBehaviorLibrary.TreeAssetData(0, this); } }

	public override bool Plugged { get { return m_Plugged; } set { m_Plugged = value; } }
	#endregion
	
	#endregion
	#region Tree Evaluation
	/// <summary>
	/// Records which component is being evaluated, 0 for the root sequence and 1 to 3 for its
	/// steps, and pushes the change to the debugger when the tree is registered.
	/// </summary>
	void SetActiveComponent(int id) {
		ActiveComponent = id;
		ActiveReferenceTree = null;
		/* If tree suspends during reference tree evaluation, the debugger will
		 break without registering the tree.  This call rectifies the issue. */
		if(ActiveReferenceTree != null && ActiveReferenceTree.ID == 0) Behave.Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);
		if(m_DidRegisterDebug) Behave.Debugger.Debugging.Update(this);
	}
	
	/// <summary>
	/// ActiveAgent and ActiveData are set only around Tick0. Setting TickActive here is what makes
	/// Reset defer, and the deferred reset runs once this tick's state has been cleared.
	/// </summary>
	public override Behave.Runtime.BehaveResult Tick(IAgent agent, Tree sender, object data) {
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		LastTickTime = Behave.Runtime.Resources.Time;
		Behave.Runtime.BehaveResult ret = Tick0(sender);
		ActiveData = null;
		ActiveAgent = null;
		TickActive = false;
		if (ResetRequest) { Reset(agent, sender, data); }
		return ret;
	}
	
	public override void Reset(IAgent agent, Tree sender, object data) {
		/* Resets requested during a tick are deferred until the tick finishes. */
		if (TickActive) { ResetRequest = true; return; }
		// Clearing the flag before Reset0 lets a later tick request a new deferred reset.
		ResetRequest = false;
		
		// The step resets call sender.ResetAgent, which reads sender.ActiveAgent, so when sender
		// is this tree the agent must be set before Reset0.
		ActiveAgent = agent;
		ActiveData = data;
		Reset0(sender);
		ActiveData = null;
		ActiveAgent = null;
		
		// Returns the debug markers to their Unknown ids once the steps have reset.
		LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.Unknown;
		LastTickedDecorator = (int)BLBreachBehaviorLibrary.DecoratorType.Unknown;
		ActiveContext = (int)BLBreachBehaviorLibrary.ContextType.Unknown;
	}

	/// <summary>
	/// For an action, the init handler runs first when init is true; a Failure from it ends the
	/// case without ticking, while other results fall through to the tick handler. Handlers are
	/// chosen in this order: forward slot, then the blueprint agent's named method, then, for ticks
	/// only, the agent's generic Tick. With no init slot and a non-blueprint agent, ret stays
	/// Success.
	/// </summary>
	public override Behave.Runtime.BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter) {
		Behave.Runtime.BehaveResult ret = Behave.Runtime.BehaveResult.Success;
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;

		switch((BLBreachBehaviorLibrary.ActionType)id) {
		case BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/:
			if (init){  if (AIFAcquireTargetObject != null){ ret = AIFAcquireTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).InitAcquireTargetObjectAction(sender); }  if (ret == Behave.Runtime.BehaveResult.Failure) { break; }  }  if (ATFAcquireTargetObject != null){ ret = ATFAcquireTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).TickAcquireTargetObjectAction(sender); } else { ret = sender.ActiveAgent.Tick(sender);  }
			break;
		case BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/:
			if (init){  if (AIFApproachTargetObject != null){ ret = AIFApproachTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).InitApproachTargetObjectAction(sender); }  if (ret == Behave.Runtime.BehaveResult.Failure) { break; }  }  if (ATFApproachTargetObject != null){ ret = ATFApproachTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).TickApproachTargetObjectAction(sender); } else { ret = sender.ActiveAgent.Tick(sender);  }
			break;
		case BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/:
			if (init){  if (AIFExecuteSkillAttack != null){ ret = AIFExecuteSkillAttack(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).InitExecuteSkillAttackAction(sender); }  if (ret == Behave.Runtime.BehaveResult.Failure) { break; }  }  if (ATFExecuteSkillAttack != null){ ret = ATFExecuteSkillAttack(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ret = ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).TickExecuteSkillAttackAction(sender); } else { ret = sender.ActiveAgent.Tick(sender);  }
			break;
		// Ids with no step in this tree, such as 10, 12 and 13, log an error and fail.
		default:
			Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: "+id);
			ret = Behave.Runtime.BehaveResult.Failure;
			break;
		}

		ActiveID = -1;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;

		// A debugger override for the action name replaces whatever the handler returned; the name
		// comes from ActionType, so 11 looks up ExecuteSkillAttack.
		if (BLBreachBehaviorLibrary.IsAction(id)) {
			string actionType = Enum.GetName(typeof(BLBreachBehaviorLibrary.ActionType), id);
			if (Behave.Debugger.Debugging.HasOverride(sender, actionType)) { ret = Behave.Debugger.Debugging.GetOverride(sender, actionType); }
		}
		return ret;
	}
	
	/// <summary>
	/// Uses the same slot, then blueprint, then generic order as TickAgent; ids with no case only
	/// set and clear ActiveID and the parameters.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter) {
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		
		switch((BLBreachBehaviorLibrary.ActionType)id) {
		case BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/:
			if (ARFAcquireTargetObject != null){ ARFAcquireTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).ResetAcquireTargetObjectAction(sender); } else { sender.ActiveAgent.Reset(sender); } 
			break;
		case BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/:
			if (ARFApproachTargetObject != null){ ARFApproachTargetObject(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).ResetApproachTargetObjectAction(sender); } else { sender.ActiveAgent.Reset(sender); } 
			break;
		case BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/:
			if (ARFExecuteSkillAttack != null){ ARFExecuteSkillAttack(sender); } else if(sender.ActiveAgent is BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint) { ((BABreachBehaviorLibrary_PathAITest_UnitCombatBlueprint)sender.ActiveAgent).ResetExecuteSkillAttackAction(sender); } else { sender.ActiveAgent.Reset(sender); } 
			break;
		}
		ActiveID = -1;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;
		return;
	}
	#endregion
	#region Forwards
	/// <summary>
	/// Returns false for action ids with no slot in this tree, such as 10 or 12, and leaves every
	/// slot unchanged; the two setters below follow the same rule.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward) {
		switch((BLBreachBehaviorLibrary.ActionType)id) {
		case BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/: AIFAcquireTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/: AIFApproachTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/: AIFExecuteSkillAttack = forward; break;
		default: return false;
		}
		return true;
	}
	
	public override bool SetTickForward(int id, TickForward forward) {
		switch((BLBreachBehaviorLibrary.ActionType)id) {
		case BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/: ATFAcquireTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/: ATFApproachTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/: ATFExecuteSkillAttack = forward; break;
		default: return false;
		}
		return true;
	}

	public override bool SetResetForward(int id, ResetForward forward) {
		switch((BLBreachBehaviorLibrary.ActionType)id) {
		case BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/: ARFAcquireTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/: ARFApproachTargetObject = forward; break;
		case BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/: ARFExecuteSkillAttack = forward; break;
		default: return false;
		}
		return true;
	}


	/// <summary>
	/// Passes each of the nine slots by ref, so the runtime helper can update the field in place
	/// with respect to target.
	/// </summary>
	public override void ResetForwards(object target) {
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref AIFAcquireTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref ATFAcquireTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<ResetForward>(ref ARFAcquireTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref AIFApproachTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref ATFApproachTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<ResetForward>(ref ARFApproachTargetObject, target);
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref AIFExecuteSkillAttack, target);
		Behave.Runtime.Resources.ClearDelegate<TickForward>(ref ATFExecuteSkillAttack, target);
		Behave.Runtime.Resources.ClearDelegate<ResetForward>(ref ARFExecuteSkillAttack, target);
	}

	/// <summary>
	/// A null target is ignored; each call hands the base class an action id and the method-name
	/// suffix to look up on the target.
	/// </summary>
	public override void ReflectForwards(object target) {
		if (target == null) { return; }
		ReflectForwards(target, (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/, "AcquireTargetObjectAction");
		ReflectForwards(target, (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/, "ApproachTargetObjectAction");
		ReflectForwards(target, (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/, "ExecuteSkillAttackAction");
	}
	#endregion
	#region Component Evaluator Caches
	
	/// <summary>
	/// rst0 marks that the sequence has been ticked since its last reset; idx0 is the index of the
	/// running step, 0 to 2.
	/// </summary>
	bool rst0 = false;
	int idx0;
	
	Behave.Runtime.BehaveResult Tick0(Tree sender) {
		rst0 = true;
		SetActiveComponent(0);
		// On a debugger break the sender is unplugged. If it had been plugged, this tick stops and
		// reports Running; if it was already unplugged, evaluation carries on.
		if (Behave.Debugger.Debugging.ShouldBreak(this, 0)) {
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged) { return Behave.Runtime.BehaveResult.Running; }
		}
		
		Behave.Runtime.BehaveResult result;
		// An idx0 outside 0 to 2 resets the sequence and reports Success.
		switch(idx0){
		case 0: result = Tick1(sender); break;
		case 1: result = Tick2(sender); break;
		case 2: result = Tick3(sender); break;
		default: Reset0(sender); return Behave.Runtime.BehaveResult.Success;
		}

		switch(result) {
		case Behave.Runtime.BehaveResult.Success:
			// When step 0 succeeds, idx0 becomes 1 and Tick0 recurses to start step 1 in the same
			// tick. When step 1 succeeds, idx0 becomes 2 and Running is returned, so step 2 starts
			// on the next tick. When step 2 succeeds, idx0 reaches 3 and the sequence resets and
			// succeeds.
			if (++idx0 >= 3) {
				Reset0(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			
			if (idx0 - 1 == 0) { return Tick0(sender); }
			return Behave.Runtime.BehaveResult.Running;
		// A failing step fails the whole sequence and resets it, so the next tick restarts from
		// step 0.
		case Behave.Runtime.BehaveResult.Failure:
			Reset0(sender);
			return Behave.Runtime.BehaveResult.Failure;
		default:
			return Behave.Runtime.BehaveResult.Running;
		}
	}/* end of Tick0 */
	
	/// <summary>
	/// Returns early unless the sequence was ticked since its last reset, and each step reset is
	/// guarded by its own rst flag. Resetting an idle sequence therefore calls no ResetAgent.
	/// </summary>
	void Reset0(Tree sender) {
		if (!rst0) { return; } 
		idx0 = 0;
		Reset1(sender);
		Reset2(sender);
		Reset3(sender);
		rst0 = false;
	}/* end of Reset0 */
	
	/// <summary>
	/// init1 true means the next TickAgent for this step runs the init handler; rst1 marks that the
	/// step was ticked since its last reset.
	/// </summary>
	bool init1 = true;
	bool rst1 = false;

	Behave.Runtime.BehaveResult Tick1(Tree sender) {
		rst1 = true;
		SetActiveComponent(1);
		if (Behave.Debugger.Debugging.ShouldBreak(this, 1)) {
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged) { return Behave.Runtime.BehaveResult.Running; }
		}
		
		// The call goes through sender's virtual TickAgent, so the sender tree resolves which
		// handler runs.
		Behave.Runtime.BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/, init1, sender, string.Empty, 0.000000f);
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/;
		// Init is requested again after any finished result and suppressed while the action keeps
		// running.
		init1 = (result != Behave.Runtime.BehaveResult.Running);
		switch(result) {
		case Behave.Runtime.BehaveResult.Success:
			// Resetting on completion calls the action's reset handler and restores init1 for the
			// next run.
			Reset1(sender);
			return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure:
			Reset1(sender);
			return Behave.Runtime.BehaveResult.Failure;
		default:
			return Behave.Runtime.BehaveResult.Running;
		}
	}
	
	/// <summary>
	/// Guarded by rst1, so the action's reset handler runs at most once between ticks.
	/// </summary>
	void Reset1(Tree sender) {
		if (!rst1) { return; } 
		init1 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.AcquireTargetObject /*8*/, sender, string.Empty, 0.000000f);
		rst1 = false;
	}

	
	
	bool init2 = true;
	bool rst2 = false;

	/// <summary>
	/// Same pattern as Tick1, for ApproachTargetObject with init2 and rst2.
	/// </summary>
	Behave.Runtime.BehaveResult Tick2(Tree sender) {
		rst2 = true;
		SetActiveComponent(2);
		if (Behave.Debugger.Debugging.ShouldBreak(this, 2)) {
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged) { return Behave.Runtime.BehaveResult.Running; }
		}
		
		Behave.Runtime.BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/, init2, sender, string.Empty, 0.000000f);
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/;
		init2 = (result != Behave.Runtime.BehaveResult.Running);
		switch(result) {
		case Behave.Runtime.BehaveResult.Success:
			Reset2(sender);
			return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure:
			Reset2(sender);
			return Behave.Runtime.BehaveResult.Failure;
		default:
			return Behave.Runtime.BehaveResult.Running;
		}
	}
	
	void Reset2(Tree sender) {
		if (!rst2) { return; } 
		init2 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.ApproachTargetObject /*9*/, sender, string.Empty, 0.000000f);
		rst2 = false;
	}

	
	
	bool init3 = true;
	bool rst3 = false;

	/// <summary>
	/// Same pattern as Tick1, for ExecuteSkillAttack with init3 and rst3; its success lets Tick0
	/// finish the sequence.
	/// </summary>
	Behave.Runtime.BehaveResult Tick3(Tree sender) {
		rst3 = true;
		SetActiveComponent(3);
		if (Behave.Debugger.Debugging.ShouldBreak(this, 3)) {
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged) { return Behave.Runtime.BehaveResult.Running; }
		}
		
		Behave.Runtime.BehaveResult result = sender.TickAgent((int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/, init3, sender, string.Empty, 0.000000f);
		sender.LastTickedAction = (int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/;
		init3 = (result != Behave.Runtime.BehaveResult.Running);
		switch(result) {
		case Behave.Runtime.BehaveResult.Success:
			Reset3(sender);
			return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure:
			Reset3(sender);
			return Behave.Runtime.BehaveResult.Failure;
		default:
			return Behave.Runtime.BehaveResult.Running;
		}
	}
	
	void Reset3(Tree sender) {
		if (!rst3) { return; } 
		init3 = true;
		sender.ResetAgent((int)BLBreachBehaviorLibrary.ActionType.ExecuteSkillAttack /*11*/, sender, string.Empty, 0.000000f);
		rst3 = false;
	}
	#endregion
}
