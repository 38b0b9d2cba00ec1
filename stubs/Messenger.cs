// Replacement for the "Messenger" event system that Unity projects copy in as a script (not a package):
// named messages with 0 to 3 arguments; listeners are called at once in the order they were added.
// A message that nobody in the game listens to goes to the rest of the game, which is not here: it is
// logged with its arguments.
using System;
using System.Collections.Generic;
using System.Linq;

static class Listeners
{
	static readonly Dictionary<(string, Type), Delegate> table = new Dictionary<(string, Type), Delegate>();

	public static void Add(string name, Delegate handler)
	{
		table.TryGetValue((name, handler.GetType()), out var d);
		table[(name, handler.GetType())] = Delegate.Combine(d, handler);
	}

	public static void Remove(string name, Delegate handler)
	{
		if (table.TryGetValue((name, handler.GetType()), out var d))
			table[(name, handler.GetType())] = Delegate.Remove(d, handler);
	}

	public static T Get<T>(string name, params object[] args) where T : Delegate
	{
		if (table.TryGetValue((name, typeof(T)), out var d) && d != null)
			return (T)d;
		UnityEngine.Debug.Log(string.Join(" ", args.Select(a => a is UnityEngine.Object o ? o.name : a).Prepend(name).Prepend("Message")));
		return null;
	}
}

public static class Messenger
{
	public static void AddListener(string name, Action handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name) => Listeners.Get<Action>(name)?.Invoke();
}

public static class Messenger<T>
{
	public static void AddListener(string name, Action<T> handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action<T> handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name, T arg) => Listeners.Get<Action<T>>(name, arg)?.Invoke(arg);
}

public static class Messenger<T, U>
{
	public static void AddListener(string name, Action<T, U> handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action<T, U> handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name, T arg1, U arg2) => Listeners.Get<Action<T, U>>(name, arg1, arg2)?.Invoke(arg1, arg2);
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string name, Action<T, U, V> handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action<T, U, V> handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name, T arg1, U arg2, V arg3) => Listeners.Get<Action<T, U, V>>(name, arg1, arg2, arg3)?.Invoke(arg1, arg2, arg3);
}
