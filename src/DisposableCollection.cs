/*
 * Keeps a list of IDisposable items and disposes them together. Dispose() disposes every item
 * except the collection itself, clears the list and removes the object from finalization. After
 * disposal, the typed members throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MEPIFCDictEdit
{
  public sealed class DisposableCollection : CollectionBase, IDisposable
  {

    #region constructor and destructor

    public DisposableCollection()
    {
      disposed = false;
    }

    // destructor only for emergency case when Dispose fails
    ~DisposableCollection()
    {
      // From the finalizer the items are not touched, since they may already have been finalized;
      // only the flag is set.
      Dispose(false);
    }

    #endregion constructor and destructor

    #region protected methods

    void ThrowIfDisposed()
    {
      if (disposed)
        throw new ObjectDisposedException(GetType().Name);
    }

    private void Dispose(bool disposing)
    {
      // The lock makes concurrent Dispose calls run one at a time, and the flag check means the
      // items are disposed at most once.
      lock (this)
      {
        if (!disposed)
        {
          if (disposing)
          {
            foreach (IDisposable item in this.List)
            {
              // Skipping the collection itself stops an infinite recursion of Dispose calls if it
              // was added to its own list.
              if (item != this)
                item.Dispose();
            }
            this.List.Clear();
          }
        }
        // The flag is set even on the finalizer path, so a later Dispose() does nothing.
        disposed = true;
      }
    }

    #endregion protected methods

    #region Public functions

    /// <summary>
    /// Every typed member checks the flag first; the getter casts the stored entry back to
    /// IDisposable.
    /// </summary>
    public IDisposable this[int index]
    {
      get
      {
        ThrowIfDisposed();
        return (IDisposable)List[index];
      }
      set
      {
        ThrowIfDisposed();
        List[index] = value;
      }
    }

    public int Add(IDisposable value)
    {
      ThrowIfDisposed();
      return List.Add(value);
    }

    public int IndexOf(IDisposable value)
    {
      ThrowIfDisposed();
      return List.IndexOf(value);
    }

    public void Insert(int index, IDisposable value)
    {
      ThrowIfDisposed();
      List.Insert(index, value);
    }

    public void Remove(IDisposable value)
    {
      ThrowIfDisposed();
      List.Remove(value);
    }

    public bool Contains(IDisposable value)
    {
      ThrowIfDisposed();
      return List.Contains(value);
    }

    #endregion Public functions

    #region IDisposable Members

    /// <summary>
    /// Implementation of <see cref="IDisposable"/> interface.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Take yourself off the Finalization queue to prevent finalization
      // code for this object from executing a second time.
      GC.SuppressFinalize(this);
    }
    #endregion

    #region fields

    private bool disposed;

    #endregion fields

  }
}
