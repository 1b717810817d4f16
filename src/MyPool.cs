using System.Collections.Generic;

/// <summary>
/// Ready items by key. get takes a ready one or constructs a new one; release gives it back.
/// </summary>
public abstract class MyPool<T, K> where T : class
{
	private Dictionary<K, List<T>> ready;

	public MyPool()
	{
		this.ready = new Dictionary<K, List<T>>();
	}

	public MyPool(int capacity)
	{
		this.ready = new Dictionary<K, List<T>>(capacity);
	}

	public abstract T construct(K key);

	private List<T> readyFor(K key)
	{
		List<T> items;
		if (!this.ready.TryGetValue(key, out items)) {
			items = new List<T>();
			this.ready[key] = items;
		}
		return items;
	}

	public void prepare(K key)
	{
		this.readyFor(key).Add(this.construct(key));
	}

	public T get(K key)
	{
		List<T> items = this.readyFor(key);
		if (items.Count == 0) return this.construct(key);
		T item = items[items.Count - 1];
		items.RemoveAt(items.Count - 1);
		return item;
	}

	/// <summary>
	/// An item that is already ready is not added again.
	/// </summary>
	public void release(K key, T item)
	{
		List<T> items = this.readyFor(key);
		if (!items.Contains(item)) items.Add(item);
	}

	/// <summary>
	/// The ready item for the key, left in the pool; one is made when none is ready.
	/// </summary>
	public T look(K key)
	{
		List<T> items = this.readyFor(key);
		if (items.Count == 0) this.prepare(key);
		return items[0];
	}
}
