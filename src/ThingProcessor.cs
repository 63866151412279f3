using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stage of the section build: queued (input, output) pairs are processed in order, each
/// raising sigThingProcessed, on Update between Start and Stop or at once on Flush.
/// </summary>
[Serializable]
public abstract class ThingProcessor<TInput, TOutput> : IThingProcessor
{
    #region Private Members
    private List<KeyValuePair<TInput, TOutput>> _queue = new List<KeyValuePair<TInput, TOutput>>();
    private bool _running;
    #endregion

    #region Events
    public event Action<TInput, TOutput> sigThingProcessed;
    #endregion

    #region Public Methods
    public void AddInputThing(TInput input, TOutput output)
    {
        _queue.Add(new KeyValuePair<TInput, TOutput>(input, output));
    }

    public void Reset()
    {
        _queue.Clear();
    }

    public void Start()
    {
        _running = true;
    }

    public void Stop()
    {
        _running = false;
    }

    public void Update()
    {
        if (_running)
        {
            Flush();
        }
    }

    /// <summary>
    /// Processes every queued pair now. A pair whose processing (or whose sigThingProcessed
    /// handler) throws is logged and dropped, and the result is then false.
    /// </summary>
    public bool Flush()
    {
        bool success = true;
        while (_queue.Count > 0)
        {
            KeyValuePair<TInput, TOutput> pair = _queue[0];
            _queue.RemoveAt(0);
            try
            {
                Process(pair.Key, pair.Value);
                if (sigThingProcessed != null)
                {
                    sigThingProcessed(pair.Key, pair.Value);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(GetType().Name + " failed: " + ex);
                success = false;
            }
        }
        return success;
    }
    #endregion

    #region Protected Methods
    protected abstract void Process(TInput input, TOutput output);
    #endregion
}
