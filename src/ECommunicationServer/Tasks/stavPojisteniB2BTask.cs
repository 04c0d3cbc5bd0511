/*
 * Wraps one stavPojisteniB2B request as a B2BTask. The constructor requires cisloPojistence and a
 * set kDatu within the SqlDateTime range. ExecuteCore fills Response from RequestProcessor, with
 * failures landing in Error through B2BTask. CopyResultsFrom lets a finished task of the same type
 * hand over its Response and Error.
 */
using System;
using System.Data.SqlTypes;
using ECommunicationServer.Portal;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Services.StavPojisteniWebReference;

namespace ECommunicationServer.Tasks
{
    [Serializable]
    public class stavPojisteniB2BTask : B2BTask
    {
        #region Public Constructors

        public stavPojisteniB2BTask(stavPojisteniB2B request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            if (String.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");
            // Both DateTime.MinValue and the OLE Automation zero date mean no date was given, so
            // they throw ArgumentNullException.
            if (request.kDatu == DateTime.MinValue || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            // Dates that SqlDateTime cannot represent are rejected with
            // ArgumentOutOfRangeException.
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", "Value request.kDatu '" + request.kDatu + "' is out of range.");

            Request = request;
        }

        #endregion // Public Constructors



        #region Public Properties

        public stavPojisteniB2B Request
        {
            get;
            private set;
        }


        public stavPojisteniB2BOdpoved Response
        {
            get;
            private set;
        }
        
        #endregion // Public Properties



        #region Internal Methods

        internal override void ExecuteCore(CallContext context, string gwUser)
        {
            // Response is assigned only if the call returns; an exception goes to Error through
            // B2BTask.ExecuteInternal.
            Response = RequestProcessor.Process_stavPojisteniB2B(Request, context, gwUser, null, false);
        }


        internal override void CopyResultsFrom(B2BTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            // A task of a different type makes this cast throw InvalidCastException, and nothing
            // is copied.
            Response = ((stavPojisteniB2BTask)task).Response;
            base.CopyResultsFrom(task);
        }

        #endregion // Internal Methods
    }
}
