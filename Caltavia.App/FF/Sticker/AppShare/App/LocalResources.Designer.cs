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
        internal static string HrcoaeHLAKKrNfXWLwc => ResourceManager.GetString("HrcoaeHLAKKrNfXWLwc", Culture);

        /// <summary>
        /// PlatformEditForm: serial number label
        /// </summary>
        internal static string yTNYl1ntZ44qHYCRKQM => ResourceManager.GetString("yTNYl1ntZ44qHYCRKQM", Culture);

        /// <summary>
        /// PlatformEditForm: MT4 button
        /// </summary>
        internal static string JAPETzcOAx6BBV1Gfj3 => ResourceManager.GetString("JAPETzcOAx6BBV1Gfj3", Culture);

        /// <summary>
        /// PlatformEditForm: MT5 button
        /// </summary>
        internal static string JkHlUwjjGLbP1Br2nVe => ResourceManager.GetString("JkHlUwjjGLbP1Br2nVe", Culture);

        /// <summary>
        /// ServerConfigForm: platform label
        /// </summary>
        internal static string YeVMPOPRc419U7bWYuD => ResourceManager.GetString("YeVMPOPRc419U7bWYuD", Culture);

        /// <summary>
        /// ServerConfigForm: file label
        /// </summary>
        internal static string WFfIVPDvJI4uVMVG64X => ResourceManager.GetString("WFfIVPDvJI4uVMVG64X", Culture);

        /// <summary>
        /// ServerConfigForm: template link
        /// </summary>
        internal static string TOauM32r9T41NSAOi10 => ResourceManager.GetString("TOauM32r9T41NSAOi10", Culture);

        /// <summary>
        /// ServerConfigForm: import button
        /// </summary>
        internal static string QZpmXGCbnH4tZZQAivg => ResourceManager.GetString("QZpmXGCbnH4tZZQAivg", Culture);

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
        internal static string MtNkSvHBOOKOhslVObA => ResourceManager.GetString("MtNkSvHBOOKOhslVObA", Culture);

        /// <summary>
        /// ServerConfigForm: no valid row
        /// </summary>
        internal static string NoValidServerFili => ResourceManager.GetString("NoValidServerFili", Culture);
    }
}
