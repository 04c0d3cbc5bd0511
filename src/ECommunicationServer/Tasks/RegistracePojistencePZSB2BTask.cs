/*
 * Wraps one registracePojistenceTyp request as a B2BTask. The constructor requires cisloPojistence
 * and range-checks kDatu only when it is marked as specified. ExecuteCore stores
 * RequestProcessor's answer in Response, and CopyResultsFrom copies Response, then Error, from a
 * task of the same type.
 */
using System;
using System.Data.SqlTypes;
using ECommunicationServer.Portal;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunicationServer.Tasks
{
    [Serializable]
    public class RegistracePojistencePZSB2BTask : B2BTask
    {
        #region Public Constructors

        public RegistracePojistencePZSB2BTask(registracePojistenceTyp request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            if (String.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");

            // kDatu is optional here. The SqlDateTime range check runs only when kDatuSpecified is
            // true, and there is no unset-value check as in the other tasks.
            if (request.kDatuSpecified && (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value))
                throw new ArgumentOutOfRangeException("request.kDatu", "Value request.kDatu '" + request.kDatu + "' is out of range.");

            Request = request;
        }

        #endregion // Public Constructors



        #region Public Properties

        public registracePojistenceTyp Request
        {
            get;
            private set;
        }


        public registracePojistenceResponse Response
        {
            get; 
            private set;
        }

        #endregion // Public Properties



        #region Internal Methods

        internal override void ExecuteCore(CallContext context, string gwUser)
        {
            // If this throws, B2BTask.ExecuteInternal records the exception in Error and Response
            // stays as it was.
            Response = RequestProcessor.Process_RegistracePojistencePZSB2B(Request, context, gwUser, null, false);
        }


        internal override void CopyResultsFrom(B2BTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            // Casting to this type throws InvalidCastException for any other task type.
            Response = ((RegistracePojistencePZSB2BTask)task).Response;
            base.CopyResultsFrom(task);
        }

        #endregion // Internal Methods
    }
}
