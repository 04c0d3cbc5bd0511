/*
 * Wraps one kapitacniRegistrace request as a B2BTask. The constructor rejects a request with no
 * cisloPojistence, an unset kDatu, or a kDatu outside the SqlDateTime range. ExecuteCore, run
 * through B2BTask's Execute or parallel helpers, stores RequestProcessor's answer in Response.
 * CopyResultsFrom copies Response and Error from another task of this type.
 */
using System;
using System.Data.SqlTypes;
using ECommunicationServer.Portal;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;

namespace ECommunicationServer.Tasks
{
    [Serializable]
    public class InfoRegPojKeKapitaciB2BTask : B2BTask
    {
        #region Public Constructors

        public InfoRegPojKeKapitaciB2BTask(kapitacniRegistrace request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            if (String.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");
            // DateTime.MinValue and the OLE Automation zero date both count as unset, so they
            // throw ArgumentNullException rather than the range error below.
            if (request.kDatu == DateTime.MinValue || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            // The bounds are the ones SqlDateTime can hold; a date outside them throws
            // ArgumentOutOfRangeException.
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", "Value request.kDatu '" + request.kDatu + "' is out of range.");

            Request = request;
        }

        #endregion // Public Constructors



        #region Public Properties

        public kapitacniRegistrace Request
        {
            get;
            private set;
        }


        public kapitacniRegistraceResponse Response
        {
            get;
            private set;
        }

        
        #endregion // Public Properties



        #region Internal Methods

        internal override void ExecuteCore(CallContext context, string gwUser)
        {
            // Exceptions pass up to B2BTask.ExecuteInternal, which stores them in Error and leaves
            // Response unchanged.
            Response = RequestProcessor.Process_InfoRegPojKeKapitaciB2B(Request, context, gwUser, null, false);
        }


        internal override void CopyResultsFrom(B2BTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            // The cast throws InvalidCastException for a task of another type before anything is
            // copied.
            Response = ((InfoRegPojKeKapitaciB2BTask)task).Response;
            base.CopyResultsFrom(task);
        }

        #endregion // Internal Methods
    }
}
