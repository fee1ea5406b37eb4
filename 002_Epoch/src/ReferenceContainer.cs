/*
 * Wraps a value in a class so every holder sees the same replaceable Value.
 */
using System;
using Object = System.Object;


[Serializable]
public class ReferenceContainer<T>
{
    public ReferenceContainer(T item)
    {
        Value = item;
    }

    public T Value { get; set; }

	public override string ToString ()
	{
		return Custom.ToString(Value, false, false);
	}
}
