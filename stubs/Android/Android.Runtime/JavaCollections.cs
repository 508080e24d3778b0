// Stand-in for Mono.Android's JavaList, JavaList<T>, JavaDictionary<K,V> and JavaSet<T>: Java collections seen as .NET
// collections. A null handle (a Java null, which is all a stand-in JNI call returns) gives null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
  /// <summary>
  /// Items live only in a managed collection and nothing reaches Java. FromJniHandle ignores the
  /// transfer argument and gives a new empty collection for any non-zero handle, whereas
  /// Mono.Android wraps the Java collection and reads its items. ToLocalJniHandle gives an
  /// IJavaObject's own handle and zero for anything else, whereas Mono.Android copies a collection
  /// that is not a Java object into a new Java one and returns that handle.
  /// </summary>
  public class JavaList : Java.Lang.Object, IList
  {
    readonly ArrayList items = new ArrayList();

    public JavaList()
    {
    }

    public JavaList(IEnumerable items)
    {
      foreach (var item in items)
        this.items.Add(item);
    }

    public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList();

    public static IntPtr ToLocalJniHandle(IList list) => (list as IJavaObject)?.Handle ?? IntPtr.Zero;

    public object this[int index] { get => items[index]; set => items[index] = value; }

    public bool IsFixedSize => false;

    public bool IsReadOnly => false;

    public int Count => items.Count;

    public bool IsSynchronized => false;

    public object SyncRoot => items.SyncRoot;

    public int Add(object value) => items.Add(value);

    public void Clear() => items.Clear();

    public bool Contains(object value) => items.Contains(value);

    public void CopyTo(Array array, int index) => items.CopyTo(array, index);

    public IEnumerator GetEnumerator() => items.GetEnumerator();

    public int IndexOf(object value) => items.IndexOf(value);

    public void Insert(int index, object value) => items.Insert(index, value);

    public void Remove(object value) => items.Remove(value);

    public void RemoveAt(int index) => items.RemoveAt(index);
  }

  public class JavaList<T> : Java.Lang.Object, IList<T>
  {
    readonly List<T> items = new List<T>();

    public JavaList()
    {
    }

    public JavaList(IEnumerable<T> items)
    {
      this.items.AddRange(items);
    }

    public static JavaList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList<T>();

    public static IntPtr ToLocalJniHandle(IList<T> list) => (list as IJavaObject)?.Handle ?? IntPtr.Zero;

    public T this[int index] { get => items[index]; set => items[index] = value; }

    public int Count => items.Count;

    public bool IsReadOnly => false;

    public void Add(T item) => items.Add(item);

    public void Clear() => items.Clear();

    public bool Contains(T item) => items.Contains(item);

    public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    public int IndexOf(T item) => items.IndexOf(item);

    public void Insert(int index, T item) => items.Insert(index, item);

    public bool Remove(T item) => items.Remove(item);

    public void RemoveAt(int index) => items.RemoveAt(index);

    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
  }

  public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
  {
    readonly Dictionary<K, V> items = new Dictionary<K, V>();

    public JavaDictionary()
    {
    }

    public JavaDictionary(IDictionary<K, V> items)
    {
      foreach (var pair in items)
        this.items[pair.Key] = pair.Value;
    }

    public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaDictionary<K, V>();

    public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => (dictionary as IJavaObject)?.Handle ?? IntPtr.Zero;

    public V this[K key] { get => items[key]; set => items[key] = value; }

    public ICollection<K> Keys => items.Keys;

    public ICollection<V> Values => items.Values;

    public int Count => items.Count;

    public bool IsReadOnly => false;

    public void Add(K key, V value) => items.Add(key, value);

    public void Add(KeyValuePair<K, V> item) => items.Add(item.Key, item.Value);

    public void Clear() => items.Clear();

    public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Contains(item);

    public bool ContainsKey(K key) => items.ContainsKey(key);

    public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)items).CopyTo(array, arrayIndex);

    public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => items.GetEnumerator();

    public bool Remove(K key) => items.Remove(key);

    public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Remove(item);

    public bool TryGetValue(K key, out V value) => items.TryGetValue(key, out value);

    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
  }

  public class JavaSet<T> : Java.Lang.Object, ICollection<T>
  {
    readonly HashSet<T> items = new HashSet<T>();

    public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaSet<T>();

    public static IntPtr ToLocalJniHandle(ICollection<T> items) => (items as IJavaObject)?.Handle ?? IntPtr.Zero;

    public int Count => items.Count;

    public bool IsReadOnly => false;

    public void Add(T item) => items.Add(item);

    public void Clear() => items.Clear();

    public bool Contains(T item) => items.Contains(item);

    public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    public bool Remove(T item) => items.Remove(item);

    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
  }
}
