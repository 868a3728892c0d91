// Plain stand-in for the Behave debugger, whose window is not rebuilt: it keeps, per registered
// tree, the result overrides by action name and the break points by component id that the window
// would set, and answers the trees' questions from them.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Behave.Runtime;

namespace Behave.Debugger
{
	public static class Debugging
	{
		private class Entry
		{
			public readonly Dictionary<string, BehaveResult> Overrides = new Dictionary<string, BehaveResult>();
			public readonly HashSet<int> BreakPoints = new HashSet<int>();
		}

		// Weak keys, so a registered tree can still be collected and its finalizer unregister it.
		private static readonly ConditionalWeakTable<Tree, Entry> trees = new ConditionalWeakTable<Tree, Entry>();
		private static readonly object padlock = new object();

		public static void Register(Tree tree, IAgent agent)
		{
			lock (padlock) { trees.GetValue(tree, key => new Entry()); }
		}

		public static void Unregister(Tree tree)
		{
			lock (padlock) { trees.Remove(tree); }
		}

		public static void Update(Tree tree)
		{
		}

		public static void RegisterReferenceTree(Tree tree)
		{
		}

		/// <summary>
		/// Makes the action's result on the registered tree the given one; false when the tree is
		/// not registered.
		/// </summary>
		public static bool SetOverride(Tree tree, string action, BehaveResult result)
		{
			lock (padlock)
			{
				Entry entry = Find(tree);
				if (entry == null) { return false; }
				entry.Overrides[action] = result;
				return true;
			}
		}

		/// <summary>
		/// Sets a break point on the component of the registered tree; false when the tree is not
		/// registered.
		/// </summary>
		public static bool SetBreakPoint(Tree tree, int component)
		{
			lock (padlock)
			{
				Entry entry = Find(tree);
				if (entry == null) { return false; }
				entry.BreakPoints.Add(component);
				return true;
			}
		}

		public static bool HasOverride(Tree tree, string action)
		{
			lock (padlock)
			{
				Entry entry = Find(tree);
				return entry != null && entry.Overrides.ContainsKey(action);
			}
		}

		public static BehaveResult GetOverride(Tree tree, string action)
		{
			lock (padlock)
			{
				Entry entry = Find(tree);
				if (entry == null) { throw new KeyNotFoundException("The tree is not registered."); }
				return entry.Overrides[action];
			}
		}

		public static bool ShouldBreak(Tree tree, int component)
		{
			lock (padlock)
			{
				Entry entry = Find(tree);
				return entry != null && entry.BreakPoints.Contains(component);
			}
		}

		/// <summary>
		/// The registered tree's entry, or null; callers hold the lock.
		/// </summary>
		private static Entry Find(Tree tree)
		{
			Entry entry;
			return trees.TryGetValue(tree, out entry) ? entry : null;
		}
	}
}
