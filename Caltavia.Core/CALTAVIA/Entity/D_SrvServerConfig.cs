/*
 * Serializable stored form of a server group: D_SrvServerConfig holds a Guid key, a configuration
 * signature and a path, and a list of D_ServerDetail endpoints. Each endpoint carries its own Guid
 * plus a ServerId pointing back at a group. Nothing here sets, generates or cross-checks these
 * values.
 */
using System;
using System.Collections.Generic;
using CALTAVIA;
using CALTAVIA.Entity;

namespace CALTAVIA.Entity
{
    [Serializable()]
    public class D_SrvServerConfig
    {
        /// <summary>
        /// If never set, this stays Guid.Empty, and so do both ids in D_ServerDetail.
        /// </summary>
        private Guid _serverId;
        private string _serverName;
        private int _type;
        private string _configSign;
        private string _configPath;
        /// <summary>
        /// Starts null and is only non-null once a list is assigned.
        /// </summary>
        private List<D_ServerDetail> _serverDetailList;
        public Guid ServerId { get { return _serverId; } set { _serverId = value; } }
        public string ServerName { get { return _serverName; } set { _serverName = value; } }
        public int Type { get { return _type; } set { _type = value; } }
        public string ConfigSign { get { return _configSign; } set { _configSign = value; } }
        public string ConfigPath { get { return _configPath; } set { _configPath = value; } }
        public List<D_ServerDetail> ServerDetailList { get { return _serverDetailList; } set { _serverDetailList = value; } }
        /// <summary>
        /// srv 文件中的登录帐号
        /// </summary>
        public long AccountNo { get; set; }
        /// <summary>
        /// 服务器文件一行的地址、端口、加密方式、备注与 srv 文件名
        /// </summary>
        public string F_Address { get; set; }
        public int F_Port { get; set; }
        public string F_EncryptionType { get; set; }
        public string F_Remarks { get; set; }
        public string F_SetFileName { get; set; }

        public D_SrvServerConfig()
        {
        }

        public D_SrvServerConfig(string serverName, long accountNo, List<D_ServerDetail> serverDetailList)
        {
            _serverName = serverName;
            AccountNo = accountNo;
            _serverDetailList = serverDetailList;
        }
    }

    [Serializable()]
    public class D_ServerDetail
    {
        private Guid _serverDetailId;
        /// <summary>
        /// Nothing here keeps this equal to the ServerId of the config whose list holds this
        /// detail.
        /// </summary>
        private Guid _serverId;
        private string _host;
        private int _port;
        private int _type;
        private int _level;
        public Guid ServerDetailId { get { return _serverDetailId; } set { _serverDetailId = value; } }
        public Guid ServerId { get { return _serverId; } set { _serverId = value; } }
        public string Host { get { return _host; } set { _host = value; } }
        public int Port { get { return _port; } set { _port = value; } }
        public int Type { get { return _type; } set { _type = value; } }
        public int Level { get { return _level; } set { _level = value; } }
        public string ServerName { get; set; }
    }
}
