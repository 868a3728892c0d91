// Small working replacement of the Behave runtime: only the members that the library's tree
// classes and blueprints call, each doing the work they expect of it.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Behave.Runtime
{
	public enum BehaveResult
	{
		Running,
		Success,
		Failure
	}

	public interface IAgent
	{
		BehaveResult Tick(Tree sender);
		void Reset(Tree sender);
	}

	public interface ICollection
	{
	}

	public interface IDebugCollection
	{
	}

	public delegate BehaveResult TickForward(Tree sender);
	public delegate void ResetForward(Tree sender);
	public delegate object GetForward();
	public delegate void SetForward(object value);

	public static class Core
	{
		private static readonly object padlock = new object();
		internal static Stopwatch Clock;

		/// <summary>
		/// Starts the runtime clock on the first call; later calls change nothing.
		/// </summary>
		public static void Init()
		{
			lock (padlock)
			{
				if (Clock == null) { Clock = Stopwatch.StartNew(); }
			}
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Seconds since Core.Init first ran.
		/// </summary>
		public static float Time
		{
			get { Stopwatch clock = Core.Clock; return clock == null ? 0f : (float)clock.Elapsed.TotalSeconds; }
		}

		/// <summary>
		/// The bytes of the named manifest resource of the assembly, or null when it has none.
		/// </summary>
		public static byte[] GetByteResource(string name, Assembly assembly)
		{
			using (Stream stream = assembly.GetManifestResourceStream(name))
			{
				if (stream == null) { return null; }
				MemoryStream bytes = new MemoryStream();
				stream.CopyTo(bytes);
				return bytes.ToArray();
			}
		}

		public static void LogError(string message, params object[] args)
		{
			Console.Error.WriteLine(args == null || args.Length == 0 ? message : string.Format(message, args));
		}

		/// <summary>
		/// Removes from forward every invocation bound to target and keeps the others.
		/// </summary>
		public static void ClearDelegate<T>(ref T forward, object target) where T : class
		{
			Delegate remaining = forward as Delegate;
			if (remaining == null) { return; }
			foreach (Delegate part in remaining.GetInvocationList())
			{
				if (part.Target == target) { remaining = Delegate.Remove(remaining, part); }
			}
			forward = remaining as T;
		}
	}

	public abstract class Tree
	{
		public int ID { get; set; }
		public ICollection ActiveCollection { get; set; }
		public int ActiveContext { get; set; }
		public int ActiveID { get; set; }
		public int ActiveComponent { get; set; }
		public IAgent ActiveAgent { get; set; }
		public object ActiveData { get; set; }
		public Tree ActiveReferenceTree { get; set; }
		public string ActiveStringParameter { get; set; }
		public float ActiveFloatParameter { get; set; }
		public int LastTicked { get; set; }
		public int LastTickedAction { get; set; }
		public int LastTickedPriority { get; set; }
		public int LastTickedDecorator { get; set; }
		public float LastTickTime { get; set; }
		public bool TickInit { get; set; }
		public bool TickActive { get; set; }
		public bool ResetRequest { get; set; }

		public abstract Type LibraryActions { get; }
		public abstract float Frequency { get; }
		public abstract string Name { get; }
		public abstract int DataSize { get; }
		public abstract bool DebugAvailable { get; }
		public abstract byte[] AssetData { get; }
		public abstract bool Plugged { get; set; }

		public abstract BehaveResult Tick(IAgent agent, Tree sender, object data);
		public abstract void Reset(IAgent agent, Tree sender, object data);
		public abstract BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter);
		public abstract void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter);
		public abstract bool SetInitForward(int id, TickForward forward);
		public abstract bool SetTickForward(int id, TickForward forward);
		public abstract bool SetResetForward(int id, ResetForward forward);
		public abstract void ResetForwards(object target);
		public abstract void ReflectForwards(object target);

		/// <summary>
		/// The trees set up all their own state before calling this; the replacement keeps no
		/// per-agent state of its own.
		/// </summary>
		protected void Init(IAgent agent)
		{
		}

		/// <summary>
		/// Binds the target's public Init, Tick and Reset methods for the named action, inherited
		/// ones included, as the forwards of id; a method that is not there leaves its slot empty.
		/// </summary>
		protected void ReflectForwards(object target, int id, string name)
		{
			TickForward init = Bind<TickForward>(target, "Init" + name);
			TickForward tick = Bind<TickForward>(target, "Tick" + name);
			ResetForward reset = Bind<ResetForward>(target, "Reset" + name);
			if (init != null) { SetInitForward(id, init); }
			if (tick != null) { SetTickForward(id, tick); }
			if (reset != null) { SetResetForward(id, reset); }
		}

		private static T Bind<T>(object target, string methodName) where T : class
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(Tree) }, null);
			return method == null ? null : Delegate.CreateDelegate(typeof(T), target, method, false) as T;
		}
	}
}
