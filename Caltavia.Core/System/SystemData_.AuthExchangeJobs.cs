/*
 * Declares a tree of nested classes whose static properties hold shared settings, reached by paths
 * such as SystemData_.ServerInfo.AuthServer.Action.LoginMember, and an enum of lifecycle states.
 * No class keeps instance state: every constructor is empty, so callers use the static members
 * directly and creating an object of any class gains nothing. Each settings group pairs its public
 * static properties with private static fields. Several classes are partial, so other declarations
 * can add members to the same types.
 */
using System;
using System.Security.Cryptography;

namespace System

{
    public partial class SystemData_
    {
        public partial class ServerInfo
        {
            public partial class ResourceServer
            {
                public partial class Action 
                {
                    /// <summary>
                    /// Runs once, before the first use of any static member of this Action class.
                    /// Both keys start as empty strings rather than null, and one copy of these
                    /// fields is shared by every caller in the process.
                    /// </summary>
                    static Action()
                    {
                        saveAction = string.Empty;
                        removeAction = string.Empty;
                    }
                }
                /// <summary>
                /// Holds the default category directory as a single static property. No instance
                /// data exists, so the empty public constructor only allows an object to be
                /// created.
                /// </summary>
                public class CateDir
                {
                    private static string categoryDefaultCache=string.Empty;
                    public CateDir()
                    {
                    }

                    public static string Default
                    {
                        get
                        {
                            return categoryDefaultCache;
                        }
                        set
                        {
                            categoryDefaultCache = value;
                        }
                    }
                }
            }

            /// <summary>
            /// Groups the sign-in service settings: the service domain at this level, and the
            /// individual operation names in the nested Action class.
            /// </summary>
            public class AuthServer
            {
                private static string authDomainCache=string.Empty;
                public AuthServer()
                {
                }

                /// <summary>
                /// Nested inside AuthServer, so it is referenced as AuthServer.Action and is a
                /// different type from ResourceServer.Action despite the shared name. Its three
                /// properties name the login, token validation and token removal operations.
                /// </summary>
                public class Action
                {
                    private static string loginMemberCache=string.Empty;
                    private static string validateTokenCache=string.Empty;
                    private static string removeTokenCache=string.Empty;
                    public Action()
                    {
                    }

                    public static string LoginMember
                    {
                        get
                        {
                            return loginMemberCache;
                        }
                        set
                        {
                            loginMemberCache = value;
                        }
                    }

                    public static string ValidateToken
                    {
                        get
                        {
                            return validateTokenCache;
                        }
                        set
                        {
                            validateTokenCache = value;
                        }
                    }

                    public static string RemoveToken
                    {
                        get
                        {
                            return removeTokenCache;
                        }
                        set
                        {
                            removeTokenCache = value;
                        }
                    }
                }

                public static string Domain
                {
                    get
                    {
                        return authDomainCache;
                    }
                    set
                    {
                        authDomainCache = value;
                    }
                }

            }

            /// <summary>
            /// Carries the merchant credentials for the payment exchange as four static strings.
            /// The static constructor is empty, so when the type is first used the fields hold only
            /// their inline empty-string values.
            /// </summary>
            public class Exchange
            {
                private static string merchantAccountCache=string.Empty;
                private static string merchantCodeCache=string.Empty;
                private static string merchantIvCache=string.Empty;
                private static string merchantSecretCache=string.Empty;
                static Exchange()
                {
                }
                public Exchange()
                {
                }
                public static string MerchantAccount
                {
                    get
                    {
                        return merchantAccountCache;
                    }
                    set
                    {
                        merchantAccountCache = value;
                    }
                }

                public static string MerchantCode
                {
                    get
                    {
                        return merchantCodeCache;
                    }
                    set
                    {
                        merchantCodeCache = value;
                    }
                }

                public static string MerchantIv
                {
                    get
                    {
                        return merchantIvCache;
                    }
                    set
                    {
                        merchantIvCache = value;
                    }
                }

                public static string MerchantSecret
                {
                    get
                    {
                        return merchantSecretCache;
                    }
                    set
                    {
                        merchantSecretCache = value;
                    }
                }

            }
            
            /// <summary>
            /// Job and Local only add nesting levels, so the schedule values are reached as
            /// Job.Local.RunTime followed by the property name.
            /// </summary>
            public class Job
            {
                public Job()
                {
                }
                
                public class Local
                {
                    public Local()
                    {
                    }

                    public class RunTime
                    {
                        public RunTime()
                        {
                        }

                        /// <summary>
                        /// The login job and the synchronize job each take one start value and one
                        /// interval value, all plain ints.
                        /// </summary>
                        public static int AccountLogin_Start
                        {
                            get
                            {
                                return accountLoginStartCache;
                            }
                            set
                            {
                                accountLoginStartCache = value;
                            }
                        }

                        public static int AccountLogin_Interval
                        {
                            get
                            {
                                return accountLoginIntervalCache;
                            }
                            set
                            {
                                accountLoginIntervalCache = value;
                            }
                        }

                        public static int AccountSynchronize_Start
                        {
                            get
                            {
                                return accountSynchronizeStartCache;
                            }
                            set
                            {
                                accountSynchronizeStartCache = value;
                            }
                        }

                        public static int AccountSynchronize_Interval
                        {
                            get
                            {
                                return accountSynchronizeIntervalCache;
                            }
                            set
                            {
                                accountSynchronizeIntervalCache = value;
                            }
                        }

                        private static int accountLoginStartCache=0;
                        private static int accountLoginIntervalCache=0;
                        private static int accountSynchronizeStartCache=0;
                        private static int accountSynchronizeIntervalCache=0;
                    }
                }
            }
            
            /// <summary>
            /// Holds the relay signing switch as an int rather than a bool, so callers compare it
            /// against numbers instead of testing true or false.
            /// </summary>
            public class RelayConfig
            {
                private static int recvSignCache=0;

                public RelayConfig()
                {
                }
                
                public static int RecvAraeSign
                {
                    get
                    {
                        return recvSignCache;
                    }
                    set
                    {
                        recvSignCache = value;
                    }
                }
            }

            /// <summary>
            /// Developer switches: a list of special account identifiers and a flag for quote
            /// handling.
            /// </summary>
            public class DEV
            {
                /// <summary>
                /// Array.Empty returns a shared zero-length array, so the field starts empty
                /// instead of null and its initialization allocates nothing.
                /// </summary>
                private static string[] specialMtAccountCache=Array.Empty<string>();
                /// <summary>
                /// Starts false, so quote handling begins switched off in this field until
                /// something sets it.
                /// </summary>
                private static bool enableOnQuoteCache=false;

                public DEV()
                {
                }
                
                public static string[] SpecialMTAccountList
                {
                    get
                    {
                        return specialMtAccountCache;
                    }
                    set
                    {
                        specialMtAccountCache = value;
                    }
                }
                
                public static bool EnableOnQuote
                {
                    get
                    {
                        return enableOnQuoteCache;
                    }
                    set
                    {
                        enableOnQuoteCache = value;
                    }
                }


            }
        }

        /// <summary>
        /// Lifecycle states of the system. With no explicit values they are numbered 0 to 3 in the
        /// order listed, so BeLaunching is 0 and BeCrashing is 3. Inserting or reordering members
        /// changes any number that is stored or compared elsewhere.
        /// </summary>
        public enum SysStatus
        {
            BeLaunching,
            BeRunning,
            BeClosing,
            BeCrashing
        }
    }
}
