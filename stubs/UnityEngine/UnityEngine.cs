// Stand-in for the Unity engine (not rebuilt): only the members SdkCenter and its host call.
// AndroidJavaClass stands for the Java side (com.nortefen.dddmj.sdk.SdkManager and the channel
// SDKs behind it): it prints and keeps each call, and answers nothing by itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class MonoBehaviour
	{
	}

	public class GameObject
	{
		private static readonly ConcurrentDictionary<string, GameObject> _objects = new ConcurrentDictionary<string, GameObject>();

		private readonly List<MonoBehaviour> _components = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			_objects[name] = this;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			_components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return _objects.TryGetValue(name, out GameObject obj) ? obj : null;
		}

		/** Calls the method of that name on every component that has one, as Unity delivers a message from Java */
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour component in _components)
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// A component without the method is skipped silently. Unity logs an error by
				// default when no component receives the message.
				method?.Invoke(component, new object[] { value });
			}
		}
	}

	/** The engine's main thread: what is posted to it (an awaited answer) runs when the host pumps it, as Unity does once a frame */
	public sealed class UnitySynchronizationContext : SynchronizationContext
	{
		private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();
		private int _pending = 0;

		/** Async work started on this thread and not yet ended */
		public int pending
		{
			get { return _pending; }
		}

		public override void Post(SendOrPostCallback work, object state)
		{
			_posted.Add(() => work(state));
		}

		public override void OperationStarted()
		{
			Interlocked.Increment(ref _pending);
		}

		public override void OperationCompleted()
		{
			Interlocked.Decrement(ref _pending);
		}

		/** Runs one posted piece of work, waiting at most timeoutMs for it; false when none came */
		public bool Exec(int timeoutMs)
		{
			if (!_posted.TryTake(out Action work, timeoutMs))
			{
				return false;
			}
			work();
			return true;
		}
	}

	public class AndroidJavaClass : IDisposable
	{
		public record Call(string className, string method, object[] args);

		/** What reached the Android side, in order */
		public static readonly ConcurrentQueue<Call> calls = new ConcurrentQueue<Call>();

		private readonly string _className;

		public AndroidJavaClass(string className)
		{
			_className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("[Android] " + _className + "." + methodName + "(" + string.Join(", ", args) + ")");
			calls.Enqueue(new Call(_className, methodName, args));
		}

		public void Dispose()
		{
		}
	}
}
