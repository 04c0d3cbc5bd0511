using System;
using System.Threading;
using System.ServiceModel;
using ECommunicationServer.Portal;

namespace ECommunicationServer.Tasks
{
    /// <summary>
    /// Base for one B2B call whose outcome is kept on the task itself: a failure is stored in Error
    /// rather than thrown, so callers must check Error after execution.
    /// </summary>
    [Serializable]
    public abstract class B2BTask
    {
        #region Public Properties

        /// <summary>
        /// Null after a successful run; holds the exception thrown by ExecuteCore otherwise.
        /// </summary>
        public Exception Error
        {
            get { return _error; }
        }

        #endregion // Public Properties



        #region Internal Methods

        internal void Execute(CallContext context, string gwUser)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            ExecuteInternal(context, gwUser, null);
        }

        /// <summary>
        /// Runs ExecuteInternal on a pool thread and captures the caller's WCF OperationContext
        /// now, because it is not available on that thread.
        /// </summary>
        internal IAsyncResult BeginExecute(CallContext context, string gwUser, AsyncCallback callback)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            B2BTaskMethodInvoker method = new B2BTaskMethodInvoker(ExecuteInternal);
            // The invoker itself is passed as AsyncState so EndExecute can recover it and call
            // EndInvoke.
            return method.BeginInvoke(context, gwUser, OperationContext.Current, callback, method);
        }

        internal void EndExecute(IAsyncResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            // Only results produced by BeginExecute carry a B2BTaskMethodInvoker; anything else is
            // rejected.
            B2BTaskMethodInvoker method = result.AsyncState as B2BTaskMethodInvoker;
            if (method == null)
                throw new ArgumentException("Wrong async result");

            // EndInvoke must be called to release the async call; exceptions from ExecuteCore were
            // already caught into Error.
            method.EndInvoke(result);
        }

        /// <summary>
        /// Performs the request and stores the response on the derived task; any exception it
        /// throws ends up in Error.
        /// </summary>
        internal abstract void ExecuteCore(CallContext context, string gwUser);

        /// <summary>Copies results of execution from another task of the same type.</summary>
        /// <param name="task">Task to copy the results from.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when task is null reference.</exception>
        /// <exception cref="System.InvalidCastException">Thrown when the specified <paramref name="task"/> is of different type than this task, i.e. it
        /// does not have corresponding result set.</exception>
        internal virtual void CopyResultsFrom(B2BTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            _error = task._error;
        }




        /// <summary>
        /// Runs all tasks at once and returns when every one has finished; per-task failures are
        /// left in each task's Error.
        /// </summary>
        internal static void ExecuteMultipleParallel(
            B2BTask[] tasks, 
            CallContext context, 
            string gwUser)
        {
            if (tasks == null)
                throw new ArgumentNullException("tasks");

            if (context == null)
                throw new ArgumentNullException("context");

            ExecuteMultipleParallelCore(tasks, context, gwUser, null);
        }


        internal static IAsyncResult BeginExecuteMultipleParallel(
            B2BTask[] tasks, 
            CallContext context, 
            string gwUser, 
            AsyncCallback callback)
        {
            if (tasks == null)
                throw new ArgumentNullException("tasks");

            if (context == null)
                throw new ArgumentNullException("context");

            // The lambda closes over tasks so it fits the same invoker signature used for single
            // tasks.
            B2BTaskMethodInvoker method = (c, u, oc) => ExecuteMultipleParallelCore(tasks, c, u, oc);
            return method.BeginInvoke(context, gwUser, OperationContext.Current, callback, method);
        }


        internal static void EndExecuteMultipleParallel(IAsyncResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            B2BTaskMethodInvoker method = result.AsyncState as B2BTaskMethodInvoker;
            if (method == null)
                throw new ArgumentException("Wrong async result");

            method.EndInvoke(result);
        }

        #endregion // Internal Methods



        #region Private Methods

        // The WCF operation context is not propagated into background worker thread (because the Execute method is executed
        // asynchronously). That's why WCF operation context is propagated using the parameter into tasks execution method.
        private void ExecuteInternal(CallContext context, string gwUser, OperationContext oCtx)
        {
            // Only replaces the context when one was captured; a synchronous Execute passes null
            // and keeps the current one. The thread's own context is restored at the end.
            OperationContext previous = OperationContext.Current;
            if (oCtx != null)
                OperationContext.Current = oCtx;

            try
            {
                ExecuteCore(context, gwUser);
            }
            catch (Exception e)
            {
                // Swallowing here is what lets one failing task in a parallel batch not abort the
                // others.
                _error = e;
            }
            finally
            {
                if (oCtx != null)
                    OperationContext.Current = previous;
            }
        }


        // The WCF operation context is not propagated into background worker thread (because the Execute method is executed
        // asynchronously). That's why WCF operation context is propagated using the parameter into tasks execution method.
        private static void ExecuteMultipleParallelCore(
            B2BTask[] tasks, 
            CallContext context, 
            string gwUser, 
            OperationContext oCtx)
        {
            // An empty batch has nothing to start or wait for, so it returns early.
            if (tasks.Length < 1)
                return;

            // Each child BeginExecute captures OperationContext.Current, so it has to be set
            // before the loop below; the thread's own context is restored at the end.
            OperationContext previous = OperationContext.Current;
            if (oCtx != null)
                OperationContext.Current = oCtx;

            IAsyncResult[] asyncResults = new IAsyncResult[tasks.Length];
            try
            {
                for (int i = 0; i < tasks.Length; i++)
                {
                    B2BTask task = tasks[i];
                    asyncResults[i] = task.BeginExecute(context, gwUser, null);
                }

                // Waits for each call in turn: WaitAll accepts at most 64 handles.
                Array.ForEach(asyncResults, A => A.AsyncWaitHandle.WaitOne());
            }
            finally
            {
                if (oCtx != null)
                    OperationContext.Current = previous;

                for (int i = 0; i < tasks.Length; i++)
                {
                    B2BTask task = tasks[i];
                    IAsyncResult asyncResult = asyncResults[i];

                    // Null only when BeginExecute failed before reaching this index.
                    if (asyncResult != null)
                        task.EndExecute(asyncResult);
                }
            }
        }

        #endregion // Private Methods



        #region Member variables

        private Exception _error;

        #endregion // Member variables
    }
}
