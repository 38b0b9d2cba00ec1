// Replacement for the "Messenger" event system that Unity projects copy in as a script (not a package):
// named messages with 0 to 3 arguments; listeners are called at once in the order they were added,
// and a message that nobody listens to is dropped.
using System;
using System.Collections.Generic;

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

	public static T Get<T>(string name) where T : Delegate => table.TryGetValue((name, typeof(T)), out var d) ? (T)d : null;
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
	public static void Broadcast(string name, T arg) => Listeners.Get<Action<T>>(name)?.Invoke(arg);
}

public static class Messenger<T, U>
{
	public static void AddListener(string name, Action<T, U> handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action<T, U> handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name, T arg1, U arg2) => Listeners.Get<Action<T, U>>(name)?.Invoke(arg1, arg2);
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string name, Action<T, U, V> handler) => Listeners.Add(name, handler);
	public static void RemoveListener(string name, Action<T, U, V> handler) => Listeners.Remove(name, handler);
	public static void Broadcast(string name, T arg1, U arg2, V arg3) => Listeners.Get<Action<T, U, V>>(name)?.Invoke(arg1, arg2, arg3);
}
