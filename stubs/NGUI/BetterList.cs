// Stand-in for NGUI's BetterList<T> (the NGUI plug-in is not available here).
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size;

	public T this[int i]
	{
		get => buffer[i];
		set => buffer[i] = value;
	}

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}

	public void Clear()
	{
		// NGUI's Clear only resets size; this one also wipes the used slots.
		System.Array.Clear(buffer, 0, size);
		size = 0;
	}

	public bool Contains(T item)
	{
		for (int i = 0; i < size; i++)
			if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return true;
		return false;
	}

	public T Pop()
	{
		if (size == 0) return default(T);
		T item = buffer[--size];
		buffer[size] = default(T);
		return item;
	}
}
