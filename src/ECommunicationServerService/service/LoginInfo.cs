/*
 * Holds one login's identity and client details and presents them through several login, invoker
 * and configuration interfaces. Fields are set only in the constructor and read through getters,
 * so an instance does not change after creation. The Create overloads build an instance from any
 * ILoginInfo, keeping the source's values and using the supplied arguments only where the source
 * has -1 or a blank string; AisType and AisUrl are read by reflection from the source's runtime
 * type.
 */
using valvivex.lib.cgmserver;
using valvivex.lib.service;
using System;
using System.Reflection;

namespace ECommunicationServerService.service
{

    public class LoginInfo : ILoginInfo, ILoginInfoGlobal, ICgmserverInvokerCore2, ICgmserverInvokerCore, IGlobalApplicationConfiguration
    {
        private String aisAuthUserId;
        private Guid aisDbId;
        private int aisUserId;

        private String aisType;
        private String aisUrl;
        private String clientId;
        private String clientVer;
        private String compName;
        private String g2ExtendedInfo;

        public LoginInfo(Guid aisDbId, int aisUserId, string aisAuthUserId, string compName, string clientId,
            string g2ExtendedInfo, string clientVer, String aisType, String aisUrl)
        {
            this.aisDbId = aisDbId;
            this.aisUserId = aisUserId;
            this.aisAuthUserId = aisAuthUserId;
            this.clientId = clientId;
            this.compName = compName;
            this.g2ExtendedInfo = g2ExtendedInfo;
            this.clientVer = clientVer;

            this.aisType = aisType;
            this.aisUrl = aisUrl;
        }

        public string AisAuthUserId
        {
            get { return aisAuthUserId; }
        }

        public Guid AisDbId
        {
            get { return aisDbId; }
        }

        public int AisUserId
        {
            get { return aisUserId; }
        }

        public String ClientId
        {
            // ClientId, CompName and G2ExtendedInfo turn null into an empty string, while
            // AisAuthUserId, ClientVer, AisType and AisUrl can return null.
            get { return clientId != null ? clientId : String.Empty; }
        }

        public String AisType
        {
            get { return aisType; }
        }

        public String AisUrl
        {
            get { return aisUrl; }
        }

        public String ClientVer
        {
            get { return clientVer; }
        }

        public String CompName
        {
            get { return compName != null ? compName : String.Empty; }
        }

        public string G2ExtendedInfo
        {
            get { return g2ExtendedInfo != null ? g2ExtendedInfo : String.Empty; }
        }

        /// <summary>
        /// ServerName is the current machine's name and ServerPort a fixed string; neither comes
        /// from the constructor.
        /// </summary>
        public string ServerName
        {
            get { return Environment.MachineName; }
        }

        public string ServerPort
        {
            get { return "12343"; }
        }

        public static LoginInfo Create(ILoginInfo loginInfo)
        {
            // With -1 and null fallbacks the result mirrors the source, except that a blank
            // AisAuthUserId, ClientId or CompName becomes null.
            return Create(loginInfo, -1, null, null, null);
        }

        public static LoginInfo Create(ILoginInfo loginInfo, int aisUserId, String aisAuthUserId, String compName, String clientId)
        {
            Guid aisDbId = loginInfo.AisDbId;
            // Example: source AisUserId -1 with argument 42 gives 42; source 7 gives 7 whatever
            // the argument. The string fields below follow the same rule, treating null, empty and
            // whitespace as missing.
            int actualAisUserId = loginInfo.AisUserId == -1 ? aisUserId : loginInfo.AisUserId;

            string actualAisAuthUserId = string.IsNullOrWhiteSpace(loginInfo.AisAuthUserId) ? aisAuthUserId : loginInfo.AisAuthUserId;
            string actualClientId = string.IsNullOrWhiteSpace(loginInfo.ClientId) ? clientId : loginInfo.ClientId;
            string actualCompName = string.IsNullOrWhiteSpace(loginInfo.CompName) ? compName : loginInfo.CompName;
            // G2ExtendedInfo and ClientVer have no fallback and are copied from the source as they
            // are.
            string actualG2ExtendedInfo = loginInfo.G2ExtendedInfo;
            string actualClientVer = loginInfo.ClientVer;

            Type loginInfoType = loginInfo.GetType();

            String actualAisType = null;
            // GetProperty looks up a public property by name on the runtime type; when there is
            // none, or its value is null, the result stays null, otherwise it holds the value's
            // ToString().
            PropertyInfo aisTypeProp = loginInfoType.GetProperty("AisType");
            if (aisTypeProp != null)
            {
                object aisTypeObj = aisTypeProp.GetValue(loginInfo);
                if (aisTypeObj != null)
                {
                    actualAisType = aisTypeObj.ToString();
                }
            }

            String actualAisUrl = null;
            PropertyInfo aisUrlProp = loginInfoType.GetProperty("AisUrl");
            if (aisUrlProp != null)
            {
                object aisUrlObj = aisUrlProp.GetValue(loginInfo);
                if (aisUrlObj != null)
                {
                    actualAisUrl = aisUrlObj.ToString();
                }
            }

            return new LoginInfo(aisDbId, actualAisUserId, actualAisAuthUserId, actualCompName, actualClientId, actualG2ExtendedInfo, actualClientVer, actualAisType, actualAisUrl);
        }

        /// <summary>
        /// The text lists AisDbId, AisUserId, ClientId, CompName and G2ExtendedInfo only;
        /// AisAuthUserId, ClientVer, AisType and AisUrl are left out.
        /// </summary>
        public override string ToString()
        {
            return String.Format("$LoginInfo:{0}|{1}|{2}|{3}|{4}",
                AisDbId, AisUserId, ClientId, CompName, G2ExtendedInfo);
        }
    }
}
