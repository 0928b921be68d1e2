/*
 * Holds cluster settings as static members of nested classes, so every caller in the process sees
 * one shared copy and no instance is ever created. Each setting pairs a private static field with
 * a public static property. The properties never read or write their fields. A getter returns a
 * fixed literal: null for strings and SysStatus, true for flags, and 0 for integers. A setter
 * discards the value it is given, so the order of assignments and reads never changes what callers
 * observe.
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
                // Callers get null here even right after assigning a value, so code that
                // concatenates or parses DomainServer must handle null.
                get { return null; }
                set { }
            }

            private static bool enableOfficial;

            public static bool EnableOfficial
            {
                // Every boolean getter in ServerInfo returns true, so branches guarded by
                // EnableOfficial, EnableInitialMapping, EnableTrackRequest and the other switches
                // are always taken, whatever was assigned.
                get { return true; }
                set { }
            }

            private static bool enableInitialMapping;

            public static bool EnableInitialMapping
            {
                get { return true; }
                set { }
            }

            private static bool enableTrackRequest;

            public static bool EnableTrackRequest
            {
                get { return true; }
                set { }
            }

            /// <summary>
            /// The field starts false, yet EnableServerMaintain reads true from the first access
            /// because its getter never consults the field.
            /// </summary>
            private static bool enableServerMaintain = false;

            public static bool EnableServerMaintain
            {
                get { return true; }
                set { }
            }

            private static string maintainLocalContent = string.Empty;

            public static string MaintainLocalContent
            {
                // Readers receive null rather than the field's initial value.
                get { return null; }
                set { }
            }

            private static bool enableUpdateUserLoginInfo = false;

            public static bool EnableUpdateUserLoginInfo
            {
                get { return true; }
                set { }
            }

            private static string fileServer = string.Empty;

            /// <summary>
            /// FileServer and FileDefaultFolder both read null, so a caller passing them to
            /// Path.Combine would get an ArgumentNullException.
            /// </summary>
            public static string FileServer
            {
                get { return null; }
                set { }
            }

            private static string fileDefaultFolder = string.Empty;

            public static string FileDefaultFolder
            {
                get { return null; }
                set { }
            }

            private static bool enableAntiLeech = false;

            public static bool EnableAntiLeech
            {
                get { return true; }
                set { }
            }

            private static string antiLeechDefaultImgUrl = string.Empty;

            /// <summary>
            /// EnableAntiLeech reads true while AntiLeechDefaultImgUrl reads null, so a caller that
            /// substitutes a default image when the switch is on gets no URL to use.
            /// </summary>
            public static string AntiLeechDefaultImgUrl
            {
                get { return null; }
                set { }
            }

            private static SysStatus currentStatus;

            public static SysStatus SystemStatus
            {
                get { return currentStatus; }
                set { }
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
                /// groupKey sits behind GroupSign and appKey behind AppSign. Both properties read
                /// null.
                /// </summary>
                public static string GroupSign
                {
                    get { return null; }
                    set { }
                }

                private static string appKey = string.Empty;

                public static string AppSign
                {
                    get { return null; }
                    set { }
                }
            }

            /// <summary>
            /// Web会话相关
            /// </summary>
            public partial class Session
            {
                private static int sessionTime = 0;

                /// <summary>
                /// Time and Time_Offset both read 0 regardless of assignment, so a sum such as Time
                /// + Time_Offset is 0 + 0 = 0.
                /// </summary>
                public static int Time
                {
                    get { return 0; }
                    set { }
                }

                private static int timeOffsetSeconds = 0;

                public static int Time_Offset
                {
                    get { return 0; }
                    set { }
                }

                private static bool inlineRedisEnabled;

                /// <summary>
                /// EnableInlineRedis reads true while InlineRedisConn reads null, so a caller that
                /// opens the inline connection only when the flag is set reaches that step with a
                /// null connection string.
                /// </summary>
                public static bool EnableInlineRedis
                {
                    get { return true; }
                    set { }
                }

                private static string inlineRedisConnString = string.Empty;

                public static string InlineRedisConn
                {
                    get { return null; }
                    set { }
                }

                private static bool singleStateEnabled = false;

                /// <summary>
                /// EnableSingleState reads true even though its field is initialised to false.
                /// </summary>
                public static bool EnableSingleState
                {
                    get { return true; }
                    set { }
                }
            }

            /// <summary>
            /// 数据库连接
            /// </summary>
            public partial class Database
            {
                private static string masterConn = string.Empty;

                /// <summary>
                /// Each of the four Database properties reads null, and none of them falls back to
                /// Master or to another property.
                /// </summary>
                public static string Master
                {
                    get { return null; }
                    set { }
                }

                private static string masterBizFront = string.Empty;

                public static string Master_Biz_Front
                {
                    get { return null; }
                    set { }
                }

                private static string masterLocalBaseSys = string.Empty;

                public static string Master_Local_Base_Sys
                {
                    get { return null; }
                    set { }
                }

                private static string masterLocalBaseBiz = string.Empty;

                public static string Master_Local_Base_Biz
                {
                    get { return null; }
                    set { }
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
                /// callers must qualify it by class. All three read null.
                /// </summary>
                public static string Master
                {
                    get { return null; }
                    set { }
                }

                private static string cacheMasterCon = string.Empty;

                public static string Master_Con
                {
                    get { return null; }
                    set { }
                }

                private static string cacheMasterHis = string.Empty;

                public static string Master_His
                {
                    get { return null; }
                    set { }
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
                    // BeEnabled reads true, so code gated on it goes on to use Master and
                    // Exchange, which both read null.
                    get { return true; }
                    set { }
                }

                private static string queueMaster = string.Empty;

                public static string Master
                {
                    get { return null; }
                    set { }
                }

                private static string queueExchange = string.Empty;

                public static string Exchange
                {
                    get { return null; }
                    set { }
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
                        /// be reached by its qualified name. Every property in Bind reads null.
                        /// </summary>
                        private static string clientQueue = string.Empty;

                        public static string Queue
                        {
                            get { return null; }
                            set { }
                        }

                        private static string clientSign = string.Empty;

                        public static string Sign
                        {
                            get { return null; }
                            set { }
                        }
                    }

                    /// <summary>
                    /// 录制端
                    /// </summary>
                    public partial class Recorder
                    {
                        private static string recorderQueue = string.Empty;

                        /// <summary>
                        /// Recorder's Queue and Sign are separate fields from SessionClient's, but
                        /// the properties behave the same way: both read null and ignore
                        /// assignment.
                        /// </summary>
                        public static string Queue
                        {
                            get { return null; }
                            set { }
                        }

                        private static string recorderSign = string.Empty;

                        public static string Sign
                        {
                            get { return null; }
                            set { }
                        }
                    }

                    /// <summary>
                    /// 复制端
                    /// </summary>
                    public partial class Copier
                    {
                        private static string copierQueue = string.Empty;

                        /// <summary>
                        /// Copier follows the same pattern, so all three roles report identical
                        /// null queue and sign values.
                        /// </summary>
                        public static string Queue
                        {
                            get { return null; }
                            set { }
                        }

                        private static string copierSign = string.Empty;

                        public static string Sign
                        {
                            get { return null; }
                            set { }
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

                /// <summary>
                /// Domain and RootDir both read null, so any path a caller builds from them starts
                /// from null.
                /// </summary>
                public static string Domain
                {
                    get { return null; }
                    set { }
                }

                private static string resourceRootDir = string.Empty;

                public static string RootDir
                {
                    get { return null; }
                    set { }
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
                    private static string actionKeyPrimary;

                    /// <summary>
                    /// actionKeyPrimary and actionKeySecondary have no initialiser, so both start
                    /// as null, and the Save and Remove properties also read null.
                    /// </summary>
                    public static string Save
                    {
                        get { return null; }
                        set { }
                    }

                    private static string actionKeySecondary;

                    public static string Remove
                    {
                        get { return null; }
                        set { }
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
