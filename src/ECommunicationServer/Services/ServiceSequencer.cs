using System;
using System.Collections.Generic;
using System.Threading;

namespace ECommunicationServer.Services
{
    /// <summary>Provides access to a web method. Intervals between consecutive method calls are respected.</summary>
    public class ServiceSequencer
    {
        #region Constructor

        /// <summary>Creates a new instance of ServiceSequencer class.</summary>
        /// <param name="maxRequestsPerInterval">Maximal number of requests that may be send within the specified <paramref name="interval"/>. 
        /// Value of maxRequestsPerInterval must be greater than zero.</param>
        /// <param name="interval">Minimal interval (in milliseconds) between consecutive web method calls. Zero to turn this feature off.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value of maxRequestsPerInterval is less than or equal to zero.</exception>
        public ServiceSequencer(int maxRequestsPerInterval, int interval)
        {
            // A zero limit would block forever, since the queue would always be full.
            if (maxRequestsPerInterval <= 0)
                throw new ArgumentOutOfRangeException("maxRequestsPerInterval", "Value of maxRequestsPerInterval must be greater than zero.");
            if (interval < 0)
                throw new ArgumentOutOfRangeException("interval", "Value of interval must be greater than or equal to zero.");

            _maxRequestsPerInterval = maxRequestsPerInterval;
            _interval = interval;
            // Replaces the field initializer so the capacity matches the limit.
            _sentRequests = new Queue<DateTime>(maxRequestsPerInterval);
        }

        #endregion // Constructor



        #region Properties

        /// <summary>Gets the minimal interval (in milliseconds) between consecutive web method calls. Zero turns this feature off.</summary>
        public int Interval
        {
            get { return _interval; }
        }


        /// <summary>Gets the maximal number of requests that may be send within an Interval. Value is greater than zero.</summary>
        public int MaxRequestsPerInterval
        {
            get { return _maxRequestsPerInterval; }
        }

        #endregion // Properties



        #region Public Methods

        /// <summary>Allows sequencer to finish initialization. Always call this method after creation and before actual use. 
        /// It is intended to allow hooking some extra functionality.</summary>
        /// <remarks>This method can be called anytime later, it just releases all-accumulated information about service usage.</remarks>
        public void Initialize()
        {
            // Reset to a full window, so the first calls after Initialize wait one whole Interval
            // before proceeding.
            lock (_syncRoot)
            {
                DateTime now = DateTime.UtcNow;
                _sentRequests.Clear();

                // Assume that MaxRequestsPerInterval are there already ..
                for (int i = 0; i < MaxRequestsPerInterval; i++)
                    _sentRequests.Enqueue(now);
            }
        }


        /// <summary>Executes the specified method respecting the set service limits.</summary>
        /// <param name="method">The method to execute.</param>
        public void Process(Action method)
        {
            lock (_syncRoot)
            {
                // Holding the lock through the wait and the call serializes all callers of one
                // sequencer.
                ProcessInner(method);
            }
        }

        #endregion // Public Methods



        #region Private Methods

        /// <summary>
        /// Sliding-window limiter: the queue holds the times of recent calls, at most
        /// MaxRequestsPerInterval of them after a call finishes.
        /// </summary>
        private void ProcessInner(Action method)
        {
            DateTime now = DateTime.UtcNow;
            TimeSpan interval = TimeSpan.FromMilliseconds(Interval);
            int maxRequestsPerInterval = MaxRequestsPerInterval;

            // Discard all requests that are older than interval ..
            while (_sentRequests.Count > 0 && _sentRequests.Peek() + interval < now)
                _sentRequests.Dequeue();

            // Is the last invocation farther in the past than given interval?
            DateTime nextInvocationTimeLimit;
            // With the window full, waits until the oldest entry expires; e.g. with 2 per 5000 ms
            // and calls at t=0 and t=1 s, the next one starts at t=5 s.
            if (_sentRequests.Count < maxRequestsPerInterval)
                nextInvocationTimeLimit = now;
            else
                nextInvocationTimeLimit = _sentRequests.Peek() + interval;

            // Wait the time necessary for the next operation.
            while (nextInvocationTimeLimit > (now = DateTime.UtcNow))
                Thread.Sleep(nextInvocationTimeLimit - now);

            // Execute the action
            method();

            // Remember the last invocation
            _sentRequests.Enqueue(DateTime.UtcNow);
        }

        #endregion // Private Methods



        #region Member variables                

        private int _interval;

        private int _maxRequestsPerInterval;
        
        private Queue<DateTime> _sentRequests = new Queue<DateTime>();
        
        private object _syncRoot = new object();

        #endregion // Member variables
    }
}
