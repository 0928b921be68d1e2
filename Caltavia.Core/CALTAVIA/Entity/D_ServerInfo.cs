/*
 * Plain serializable carriers for a named server group and its endpoints: D_ServerInfo holds a
 * name, an integer type and a list of ServerDetail entries. Every member is a private field behind
 * a pass-through property, so values are stored as given with no checks.
 */
using System;
using System.Collections.Generic;
using CALTAVIA;
using CALTAVIA.Entity;


namespace CALTAVIA.Entity
{
    [Serializable()]
    public class D_ServerInfo
    {
        private string _serverName;
        private int _type;
        /// <summary>
        /// No initializer, so this stays null until a list is assigned, and adding endpoints before
        /// that fails.
        /// </summary>
        private List<ServerDetail> _serverDetailList;
        public string ServerName { get { return _serverName; } set { _serverName = value; } }
        public int Type { get { return _type; } set { _type = value; } }
        public List<ServerDetail> ServerDetailList { get { return _serverDetailList; } set { _serverDetailList = value; } }
    }

    [Serializable()]
    public class ServerDetail
    {
        private string _serverHost;
        /// <summary>
        /// No range check applies, so zero, negative or out-of-range ports are kept as set.
        /// </summary>
        private int _serverPort;
        private int _serverType;
        private int _serverLevel;
        /// <summary>
        /// D_ServerDetail has no delay field, so this value has no place in that form.
        /// </summary>
        private int _delay;
        public string ServerHost { get { return _serverHost; } set { _serverHost = value; } }
        public int ServerPort { get { return _serverPort; } set { _serverPort = value; } }
        public int ServerType { get { return _serverType; } set { _serverType = value; } }
        public int ServerLevel { get { return _serverLevel; } set { _serverLevel = value; } }
        public int Delay { get { return _delay; } set { _delay = value; } }
        public string ServerName { get; set; }
    }
}
