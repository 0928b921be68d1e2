/*
 * Typed access to the captions and messages of LocalResources.resx (embedded as
 * FF.Sticker.AppShare.App.LocalResources.resources).
 */
using System.Globalization;
using System.Resources;

namespace FF.Sticker.AppShare.App
{
    internal class LocalResources
    {
        static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ??= new ResourceManager("FF.Sticker.AppShare.App.LocalResources", typeof(LocalResources).Assembly);

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// PlatformEditForm: title
        /// </summary>
        internal static string PlatformEditTitle => ResourceManager.GetString("PlatformEditTitle", Culture);

        /// <summary>
        /// PlatformEditForm: serial number label
        /// </summary>
        internal static string PlatformEditSerialLabel => ResourceManager.GetString("PlatformEditSerialLabel", Culture);

        /// <summary>
        /// PlatformEditForm: MT4 button
        /// </summary>
        internal static string PlatformEditMt4Button => ResourceManager.GetString("PlatformEditMt4Button", Culture);

        /// <summary>
        /// PlatformEditForm: MT5 button
        /// </summary>
        internal static string PlatformEditMt5Button => ResourceManager.GetString("PlatformEditMt5Button", Culture);

        /// <summary>
        /// ServerConfigForm: platform label
        /// </summary>
        internal static string ServerConfigPlatformLabel => ResourceManager.GetString("ServerConfigPlatformLabel", Culture);

        /// <summary>
        /// ServerConfigForm: file label
        /// </summary>
        internal static string ServerConfigFileLabel => ResourceManager.GetString("ServerConfigFileLabel", Culture);

        /// <summary>
        /// ServerConfigForm: template link
        /// </summary>
        internal static string ServerConfigTemplateLink => ResourceManager.GetString("ServerConfigTemplateLink", Culture);

        /// <summary>
        /// ServerConfigForm: import button
        /// </summary>
        internal static string ServerConfigImportButton => ResourceManager.GetString("ServerConfigImportButton", Culture);

        /// <summary>
        /// ServerConfigForm: the template file shipped beside the program
        /// </summary>
        internal static string mt4ServerCfgTemplate => ResourceManager.GetString("mt4ServerCfgTemplate", Culture);

        /// <summary>
        /// ServerConfigForm: the first line of a server file
        /// </summary>
        internal static string mt4ServerCfgHead => ResourceManager.GetString("mt4ServerCfgHead", Culture);

        /// <summary>
        /// ServerConfigForm: a missing file, followed by its path
        /// </summary>
        internal static string mt4ServerCfgNotFound => ResourceManager.GetString("mt4ServerCfgNotFound", Culture);

        /// <summary>
        /// ServerConfigForm: a read failure, followed by its message
        /// </summary>
        internal static string mt4ServerCfgFormatError => ResourceManager.GetString("mt4ServerCfgFormatError", Culture);

        /// <summary>
        /// ServerConfigForm: wrong header
        /// </summary>
        internal static string mt4ServerCfgHeadError => ResourceManager.GetString("mt4ServerCfgHeadError", Culture);

        /// <summary>
        /// ServerConfigForm: no valid row
        /// </summary>
        internal static string NoValidServerFili => ResourceManager.GetString("NoValidServerFili", Culture);
    }
}
