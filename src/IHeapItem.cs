/*
 * Heap entries compare against their own type and store their heap index.
 */
using UnityEngine;

public interface IHeapItem<T> : System.IComparable<T>
{
    int heapIndex { get; set; }
}
