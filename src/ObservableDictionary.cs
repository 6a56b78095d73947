/*
 * Wraps a ConcurrentDictionary so any thread can read and write it while bound WPF views are told
 * of changes. Every successful mutation calls OnCollectionChanged, which captures the current
 * subscribers and queues one Reset collection notification plus property notifications. These are
 * routed first through the synchronization context captured at construction and then onto the
 * application dispatcher. Delivery is asynchronous, so handlers may see later changes already
 * applied, and each mutation queues its own batch.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// 可监听的字典类型，支持观察者模式
/// </summary>
public sealed class ObservableDictionary<K, V> : IDictionary<K, V>, INotifyCollectionChanged, INotifyPropertyChanged
{
    /// <summary>
    /// 字典集合改变事件
    /// </summary>
    public event NotifyCollectionChangedEventHandler CollectionChanged;
    /// <summary>
    /// 属性改变事件
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 后台线程同步上下文
    /// </summary>
    private readonly SynchronizationContext context;
    /// <summary>
    /// 主字典对象
    /// </summary>
    private readonly ConcurrentDictionary<K, V> dictionary;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="comparer"></param>
    public ObservableDictionary(IEqualityComparer<K> comparer = null)
    {
        //关联后台线程同步上下文
        context = AsyncOperationManager.SynchronizationContext;
        //初始化数据字典
        dictionary = comparer == null ? new ConcurrentDictionary<K, V>() : new ConcurrentDictionary<K, V>(comparer);
    }

    #region 重写常用方法

    /// <summary>
    /// 执行后台线程改变通知
    /// </summary>
    private void OnCollectionChanged()
    {
        // Copying the delegates into locals fixes the subscriber list at the moment of the change,
        // so a handler removed on another thread cannot null the field between the check and the
        // queued call.
        var callback = CollectionChanged;
        var callback2 = PropertyChanged;
        //存在已注册的订阅然后执行后台线程发送改变通知，发送重置的指示并不提供有关发生的更改的任何信息。
        if (callback != null || callback2 != null)
        {
            // The context comes from AsyncOperationManager at construction; on a thread without
            // one it is a default context that posts to the thread pool, so the dispatcher hop
            // below is still needed.
            context.Post(state =>
            {
                // Application.Current is read when the posted work runs, so a running WPF
                // Application is required; BeginInvoke returns at once and the handlers run later
                // on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A Reset carries no item details, so bound views rebuild from the whole
                    // dictionary.
                    callback?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    //告诉UI我们的属性已发生改变，先变更索引，再变更Count，然后再变总的
                    callback2?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
                    callback2?.Invoke(this, new PropertyChangedEventArgs("Count"));
                    callback2?.Invoke(this, new PropertyChangedEventArgs("ConcurrentUpdateWakeUpCount"));
                }));
            }, null);
        }
    }

    /// <summary>
    /// 添加数据内容
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private bool Add(KeyValuePair<K, V> item)
    {
        //只有当不存在对应key的时候才会添加
        return TryAdd(item.Key, item.Value);
    }

    /// <summary>
    /// 添加数据内容
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool TryAdd(K key, V value)
    {
        //只有当不存在对应key的时候才会添加
        var success = dictionary.TryAdd(key, value);
        //如果添加成功，就调用改变
        if (success)
            OnCollectionChanged();
        return success;
    }

    /// <summary>
    /// 移除数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool Remove(K key, out V value)
    {
        // A missing key returns false with value left at its default, and no notification is
        // queued.
        var success = dictionary.TryRemove(key, out value);
        if (success)
            OnCollectionChanged();
        return success;
    }

    /// <summary>
    /// 指定内容设置
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private void Set(K key, V value)
    {
        // Adds or overwrites, and notifies even when the new value equals the old one.
        dictionary[key] = value;
        OnCollectionChanged();
    }
    #endregion

    #region 接口全部继承
    void ICollection<KeyValuePair<K, V>>.Add(KeyValuePair<K, V> item) => Add(item);
    void ICollection<KeyValuePair<K, V>>.Clear()
    {
        ((ICollection<KeyValuePair<K, V>>)dictionary).Clear();
        OnCollectionChanged();
    }
    bool ICollection<KeyValuePair<K, V>>.Contains(KeyValuePair<K, V> item) =>
        ((ICollection<KeyValuePair<K, V>>)dictionary).Contains(item);
    void ICollection<KeyValuePair<K, V>>.CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) =>
        ((ICollection<KeyValuePair<K, V>>)dictionary).CopyTo(array, arrayIndex);
    int ICollection<KeyValuePair<K, V>>.Count => ((ICollection<KeyValuePair<K, V>>)dictionary).Count;
    bool ICollection<KeyValuePair<K, V>>.IsReadOnly => ((ICollection<KeyValuePair<K, V>>)dictionary).IsReadOnly;
    bool ICollection<KeyValuePair<K, V>>.Remove(KeyValuePair<K, V> item) => Remove(item.Key, out V value);
    /// <summary>
    /// The ConcurrentDictionary enumerator tolerates writes from other threads and is not a
    /// snapshot, so it may or may not show them.
    /// </summary>
    IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator() => ((IEnumerable<KeyValuePair<K, V>>)dictionary).GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ((IEnumerable<KeyValuePair<K, V>>)dictionary).GetEnumerator();

    /// <summary>
    /// A duplicate key is ignored: the existing value stays and no notification is raised.
    /// </summary>
    public void Add(K key, V value) => TryAdd(key, value);
    public bool ContainsKey(K key) => dictionary.ContainsKey(key);
    public ICollection<K> Keys => dictionary.Keys;
    public bool Remove(K key) => Remove(key, out V value);
    public void ClearEntries()
    {
        dictionary.Clear();
        OnCollectionChanged();
    }
    public bool TryGetValue(K key, out V value) => dictionary.TryGetValue(key, out value);
    public ICollection<V> Values => dictionary.Values;
    /// <summary>
    /// Reading a missing key throws KeyNotFoundException from the underlying dictionary.
    /// </summary>
    public V this[K key] { get => dictionary[key]; set => Set(key, value); }
    #endregion
}
