/*
 * Serializable settings for the IP messenger client. ClientConfig groups the FSLib IPMessager
 * Config, the theme name, absence-message templates, custom host groups, host display and tip
 * settings, and function options. Maps use SerializableDictionary so they can be serialised.
 * Nothing here creates the nested objects or lists, so each stays null until assigned. Save has an
 * empty body, so calling it writes nothing.
 */
using FSLib.IPMessager.Entity;
using System;
using System.Collections.Generic;

namespace IPMessagerNet.Config
{
    /// <summary>
    /// 客户端配置
    /// </summary>
    [Serializable()]
    public class ClientConfig
    {
        /// <summary>
        /// Settings object from FSLib.IPMessager.Entity, held here next to the client's own
        /// options.
        /// </summary>
        public FSLib.IPMessager.Entity.Config IPMClientConfig { get; set; }

        /// <summary>
        /// 主题名称
        /// </summary>
        public string Themes { get; set; }
        /// <summary>
        /// 缺席留言模板
        /// </summary>
        public List<string> AbsenceMessage { get; set; }
        /// <summary>
        /// 主机自定义组设置
        /// </summary>
        public SerializableDictionary<string, string> HostGroupConfig { get; set; }

        /// <summary>
        /// 主机信息配置
        /// </summary>
        public HostInfoConfig HostInfo { get; set; }

        /// <summary>
        /// 功能配置
        /// </summary>
        public ClientFunctionConfig FunctionConfig { get; set; }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save() 
        {
        }
    }

    /// <summary>
    /// 客户端功能配置
    /// </summary>
    [Serializable()]
    public class ClientFunctionConfig
    {
        /// <summary>
        /// 计算文件夹共享大小
        /// </summary>
        public bool Share_CalculateFolderSize { get; set; }

        /// <summary>
        /// 最近选择的文件夹
        /// </summary>
        public string Share_LastSelectedPath { get; set; }
        /// <summary>
        /// 使用同一共享目录
        /// </summary>
        public bool Share_UseSameLocationToSave { get; set; }
    }

    /// <summary>
    /// 主机信息配置
    /// </summary>
    [Serializable()]
    public class HostInfoConfig
    {

        /// <summary>
        /// How a host's name is shown, as one of the HostNameDisplayStyle values.
        /// </summary>
        public HostNameDisplayStyle DisplayStyle { get; set; }

        public HostBallonTip HostOnlineTip { get; set; }
        public HostBallonTip HostOfflineTip { get; set; }

        public SerializableDictionary<string, string> HostMemo { get; set; }

        public List<string> OnlineTip { get; set; }
        public List<string> OfflineTip { get; set; }

        public bool DisableHostTipInQuite { get; set; }

    }
}
