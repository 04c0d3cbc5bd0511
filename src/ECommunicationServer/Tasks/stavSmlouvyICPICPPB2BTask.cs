/*
 * Wraps one stavSmlouvyICPICPPB2BZadost request as a B2BTask. The constructor requires ICP_ICPP
 * between 1 and 99999999 and a set kDatu inside the SqlDateTime range. ExecuteCore stores
 * RequestProcessor's answer in Response, and B2BTask catches any failure into Error.
 * CopyResultsFrom copies Response, then Error, from another task of this type.
 */
using System;
using System.Data.SqlTypes;
using ECommunicationServer.Portal;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Services.StavSmlouvyWebReference;

namespace ECommunicationServer.Tasks
{
    [Serializable]
    public class stavSmlouvyICPICPPB2BTask : B2BTask
    {
        #region Public Constructors

        public stavSmlouvyICPICPPB2BTask(stavSmlouvyICPICPPB2BZadost request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            // Inclusive range, so at most eight digits: 0 and 100000000 both throw.
            if (request.ICP_ICPP < 1 || request.ICP_ICPP > 99999999)
                throw new ArgumentOutOfRangeException("request.cisloPojistence", request.ICP_ICPP, "Value must be between 1 and 99999999");
            // DateTime.MinValue or the OLE Automation zero date counts as an unset kDatu and
            // throws ArgumentNullException.
            if (request.kDatu == DateTime.MinValue || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            // Dates outside what SqlDateTime can hold throw ArgumentOutOfRangeException.
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", "Value request.kDatu '" + request.kDatu + "' is out of range.");

            Request = request;
        }

        #endregion // Public Constructors



        #region Public Properties

        public stavSmlouvyICPICPPB2BZadost Request
        {
            get;
            private set;
        }


        public stavSmlouvyICPICPPB2BOdpoved Response
        {
            get;
            private set;
        }
        
        #endregion // Public Properties



        #region Internal Methods

        internal override void ExecuteCore(CallContext context, string gwUser)
        {
            // Any exception from this call is caught by B2BTask.ExecuteInternal and kept in Error.
            Response = RequestProcessor.Process_stavSmlouvyICPICPPB2B(Request, context, gwUser, null, false);
        }


        internal override void CopyResultsFrom(B2BTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            // The cast throws InvalidCastException when the task is of another type.
            Response = ((stavSmlouvyICPICPPB2BTask)task).Response;
            base.CopyResultsFrom(task);
        }

        #endregion // Internal Methods
    }
}
