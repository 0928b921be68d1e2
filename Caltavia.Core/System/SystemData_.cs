/*
 * Holds cluster settings as static members of nested classes, so every caller in the process sees
 * one shared copy and no instance is ever created. Each setting pairs a private static field with
 * a public static property: the getter returns the field and the setter stores into it, so a value
 * set once (at start, from the config file) is what every later reader sees.
 */
namespace System
{
    /// <summary>
    /// 系统相关
    /// </summary>
    public partial class SystemData_
    {
        #region 事件
        /// <summary>
        /// 字典
        /// </summary>
        public partial class Dictionary
        {
           
        }
        #endregion

        #region ServerInfo
        /// <summary>
        /// 群集化相关
        /// </summary>
        public partial class ServerInfo
        {
            #region General
            /// <summary>
            /// General settings sit directly on ServerInfo, while the Others region groups narrower
            /// concerns into nested classes reached by full path, such as ServerInfo.Service or
            /// ServerInfo.Queue.Bind.Recorder.
            /// </summary>
            private static string domainServer = string.Empty;

            public static string DomainServer
            {
                get { return domainServer; }
                set { domainServer = value; }
            }

            private static bool enableOfficial;

            public static bool EnableOfficial
            {
                get { return enableOfficial; }
                set { enableOfficial = value; }
            }

            private static bool enableInitialMapping;

            public static bool EnableInitialMapping
            {
                get { return enableInitialMapping; }
                set { enableInitialMapping = value; }
            }

            private static bool enableTrackRequest;

            public static bool EnableTrackRequest
            {
                get { return enableTrackRequest; }
                set { enableTrackRequest = value; }
            }

            /// <summary>
            /// Starts false: maintenance is off until a setting switches it on.
            /// </summary>
            private static bool enableServerMaintain = false;

            public static bool EnableServerMaintain
            {
                get { return enableServerMaintain; }
                set { enableServerMaintain = value; }
            }

            private static string maintainLocalContent = string.Empty;

            public static string MaintainLocalContent
            {
                get { return maintainLocalContent; }
                set { maintainLocalContent = value; }
            }

            private static bool enableUpdateUserLoginInfo = false;

            public static bool EnableUpdateUserLoginInfo
            {
                get { return enableUpdateUserLoginInfo; }
                set { enableUpdateUserLoginInfo = value; }
            }

            private static string fileServer = string.Empty;

            public static string FileServer
            {
                get { return fileServer; }
                set { fileServer = value; }
            }

            private static string fileDefaultFolder = string.Empty;

            public static string FileDefaultFolder
            {
                get { return fileDefaultFolder; }
                set { fileDefaultFolder = value; }
            }

            private static bool enableAntiLeech = false;

            public static bool EnableAntiLeech
            {
                get { return enableAntiLeech; }
                set { enableAntiLeech = value; }
            }

            private static string antiLeechDefaultImgUrl = string.Empty;

            public static string AntiLeechDefaultImgUrl
            {
                get { return antiLeechDefaultImgUrl; }
                set { antiLeechDefaultImgUrl = value; }
            }

            private static SysStatus currentStatus;

            public static SysStatus SystemStatus
            {
                get { return currentStatus; }
                set { currentStatus = value; }
            }

            #endregion
            #region Others
            /// <summary>
            /// 服务相关
            /// </summary>
            public partial class Service
            {
                private static string groupKey = string.Empty;

                /// <summary>
                /// The two Service strings are exposed under names that differ from their fields:
                /// groupKey sits behind GroupSign and appKey behind AppSign.
                /// </summary>
                public static string GroupSign
                {
                    get { return groupKey; }
                    set { groupKey = value; }
                }

                private static string appKey = string.Empty;

                public static string AppSign
                {
                    get { return appKey; }
                    set { appKey = value; }
                }
            }

            /// <summary>
            /// Web会话相关
            /// </summary>
            public partial class Session
            {
                private static int sessionTime = 0;

                public static int Time
                {
                    get { return sessionTime; }
                    set { sessionTime = value; }
                }

                private static int timeOffsetSeconds = 0;

                public static int Time_Offset
                {
                    get { return timeOffsetSeconds; }
                    set { timeOffsetSeconds = value; }
                }

                private static bool inlineRedisEnabled;

                public static bool EnableInlineRedis
                {
                    get { return inlineRedisEnabled; }
                    set { inlineRedisEnabled = value; }
                }

                private static string inlineRedisConnString = string.Empty;

                public static string InlineRedisConn
                {
                    get { return inlineRedisConnString; }
                    set { inlineRedisConnString = value; }
                }

                private static bool singleStateEnabled = false;

                public static bool EnableSingleState
                {
                    get { return singleStateEnabled; }
                    set { singleStateEnabled = value; }
                }
            }

            /// <summary>
            /// 数据库连接
            /// </summary>
            public partial class Database
            {
                private static string masterConn = string.Empty;

                /// <summary>
                /// Each of the four Database properties holds its own connection string; none of
                /// them falls back to Master or to another property.
                /// </summary>
                public static string Master
                {
                    get { return masterConn; }
                    set { masterConn = value; }
                }

                private static string masterBizFront = string.Empty;

                public static string Master_Biz_Front
                {
                    get { return masterBizFront; }
                    set { masterBizFront = value; }
                }

                private static string masterLocalBaseSys = string.Empty;

                public static string Master_Local_Base_Sys
                {
                    get { return masterLocalBaseSys; }
                    set { masterLocalBaseSys = value; }
                }

                private static string masterLocalBaseBiz = string.Empty;

                public static string Master_Local_Base_Biz
                {
                    get { return masterLocalBaseBiz; }
                    set { masterLocalBaseBiz = value; }
                }
            }

            /// <summary>
            /// 数据缓存连接
            /// </summary>
            public partial class Cache
            {
                private static string cacheMaster = string.Empty;

                /// <summary>
                /// Cache.Master shares its simple name with Database.Master and Queue.Master, so
                /// callers must qualify it by class.
                /// </summary>
                public static string Master
                {
                    get { return cacheMaster; }
                    set { cacheMaster = value; }
                }

                private static string cacheMasterCon = string.Empty;

                public static string Master_Con
                {
                    get { return cacheMasterCon; }
                    set { cacheMasterCon = value; }
                }

                private static string cacheMasterHis = string.Empty;

                public static string Master_His
                {
                    get { return cacheMasterHis; }
                    set { cacheMasterHis = value; }
                }
            }

            /// <summary>
            /// 消息队列连接
            /// </summary>
            public partial class Queue
            {
                private static bool queueBeEnabled = false;

                public static bool BeEnabled
                {
                    get { return queueBeEnabled; }
                    set { queueBeEnabled = value; }
                }

                private static string queueMaster = string.Empty;

                public static string Master
                {
                    get { return queueMaster; }
                    set { queueMaster = value; }
                }

                private static string queueExchange = string.Empty;

                public static string Exchange
                {
                    get { return queueExchange; }
                    set { queueExchange = value; }
                }

                /// <summary>
                /// 绑定相关
                /// </summary>
                public partial class Bind
                {
                    /// <summary>
                    /// 会话客户端
                    /// </summary>
                    public partial class SessionClient
                    {
                        /// <summary>
                        /// Bind nests one class per role, SessionClient, Recorder and Copier, each
                        /// holding the same Queue and Sign pair. Inside these classes the simple
                        /// name Queue resolves to the property, so the enclosing Queue class has to
                        /// be reached by its qualified name.
                        /// </summary>
                        private static string clientQueue = string.Empty;

                        public static string Queue
                        {
                            get { return clientQueue; }
                            set { clientQueue = value; }
                        }

                        private static string clientSign = string.Empty;

                        public static string Sign
                        {
                            get { return clientSign; }
                            set { clientSign = value; }
                        }
                    }

                    /// <summary>
                    /// 录制端
                    /// </summary>
                    public partial class Recorder
                    {
                        private static string recorderQueue = string.Empty;

                        /// <summary>
                        /// Recorder's Queue and Sign are separate fields from SessionClient's.
                        /// </summary>
                        public static string Queue
                        {
                            get { return recorderQueue; }
                            set { recorderQueue = value; }
                        }

                        private static string recorderSign = string.Empty;

                        public static string Sign
                        {
                            get { return recorderSign; }
                            set { recorderSign = value; }
                        }
                    }

                    /// <summary>
                    /// 复制端
                    /// </summary>
                    public partial class Copier
                    {
                        private static string copierQueue = string.Empty;

                        /// <summary>
                        /// Copier follows the same pattern, with fields of its own.
                        /// </summary>
                        public static string Queue
                        {
                            get { return copierQueue; }
                            set { copierQueue = value; }
                        }

                        private static string copierSign = string.Empty;

                        public static string Sign
                        {
                            get { return copierSign; }
                            set { copierSign = value; }
                        }
                    }
                }
            }

            /// <summary>
            /// 资源服务器
            /// </summary>
            public partial class ResourceServer
            {
                private static string resourceDomain = string.Empty;

                public static string Domain
                {
                    get { return resourceDomain; }
                    set { resourceDomain = value; }
                }

                private static string resourceRootDir = string.Empty;

                public static string RootDir
                {
                    get { return resourceRootDir; }
                    set { resourceRootDir = value; }
                }

                /// <summary>
                /// 操作相关
                /// </summary>
                public partial class Action
                {
                    /// <summary>
                    /// Within ResourceServer and its nested classes, the simple name Action refers
                    /// to this class rather than the System.Action delegate, so delegate uses in
                    /// that scope must be written as System.Action.
                    /// </summary>
                    private static string saveAction;

                    /// <summary>
                    /// saveAction sits behind Save and removeAction behind Remove; the
                    /// static constructor in SystemData_.AuthExchangeJobs.cs starts both as empty strings.
                    /// </summary>
                    public static string Save
                    {
                        get { return saveAction; }
                        set { saveAction = value; }
                    }

                    private static string removeAction;

                    public static string Remove
                    {
                        get { return removeAction; }
                        set { removeAction = value; }
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
