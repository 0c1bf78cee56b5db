// Test support: each test has its own temporary data folder, and runs its body as one run of the program: in a fresh
// load of the game, the stand-ins and the host, so nothing held in memory (the game's singletons, the engine's objects)
// is left from another run. Tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataDir;

		protected GameTest()
		{
			DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		}

		public void Dispose()
		{
			Directory.Delete(DataDir, true);
		}

		/// <summary>
		/// Runs the body as a new run of the program on this test's data folder. The body may capture plain values
		/// (numbers, strings, enums) and the test itself, nothing else.
		/// </summary>
		protected void InNewRun(Action body)
		{
			RunContext context = new RunContext();
			try
			{
				Module module = context.LoadFromAssemblyPath(typeof(GameTest).Assembly.Location).ManifestModule;
				MethodInfo method = (MethodInfo)module.ResolveMethod(body.Method.MetadataToken);
				object target = body.Target == null ? null : RuntimeHelpers.GetUninitializedObject(module.ResolveType(body.Target.GetType().MetadataToken));
				for (Type t = body.Target == null ? null : body.Target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						FieldInfo copy = module.ResolveField(f.MetadataToken);
						object value = f.GetValue(body.Target);
						copy.SetValue(target, value is Enum ? Enum.ToObject(copy.FieldType, value) : value);
					}
				}
				try
				{
					method.Invoke(target, null);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			finally
			{
				context.Unload();
			}
		}

		/// <summary>Loads the game, the stand-ins, the host and the tests afresh; the rest is shared.</summary>
		private class RunContext : AssemblyLoadContext
		{
			private static readonly string Dir = Path.GetDirectoryName(typeof(GameTest).Assembly.Location);

			public RunContext() : base(isCollectible: true) { }

			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(Dir, name.Name + ".dll");
				return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Host" || name.Name == "Game.Tests" ? LoadFromAssemblyPath(path) : null;
			}
		}
	}
}
