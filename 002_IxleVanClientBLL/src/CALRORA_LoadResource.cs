/*
 * Loads Bitmap and Icon objects either from an Images folder relative to the current directory or
 * from resources embedded in IxleVan.Common.ImageResource.dll. The DLL readers build the resource
 * name from a fixed prefix plus the given file name. Images sit under Images and icons under Icon.
 * The Location readers try the folder first and fall back to the same DLL lookup when reading from
 * disk throws.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// Loads images and icons from the Images folder or from the resources of
    /// IxleVan.Common.ImageResource.dll.
    /// </summary>
    public class CALRORA_LoadResource
    {
        /// <summary>
        /// 从资源中读取图片
        /// </summary>
        /// <param name="ImageName"></param>
        /// <returns></returns>
        public static Bitmap BMP_From_DLL(string ImageName)
        {
            // LoadFrom is called on every invocation with a relative path, so the DLL must be
            // reachable from the current directory.
            Assembly myAssembly = Assembly.LoadFrom("IxleVan.Common.ImageResource.dll");
            // The name must match the embedded resource, extension included. For example,
            // ImageName "save.png" looks up IxleVan.Common.ImageResource.Images.save.png. An
            // unknown name yields a null stream, and the Bitmap constructor then throws.
            Stream myStream = myAssembly.GetManifestResourceStream("IxleVan.Common.ImageResource.Images." + ImageName);
            return new Bitmap(myStream);
        }

        /// <summary>
        /// 在目录中读取图片
        /// </summary>
        /// <param name="ImageName"></param>
        /// <returns></returns>
        public static Bitmap BMP_From_Location(string ImageName)
        {
            Bitmap imgRet = null;
            try
            {
                // Any failure here, such as a missing file or an unreadable image, sends control
                // to the DLL fallback. An exception raised inside that fallback is not caught.
                imgRet = new Bitmap("Images/" + ImageName);
            }
            catch
            {
                //如果在目录中找不到则从DLL资源中读取
                Assembly myAssembly = Assembly.LoadFrom("IxleVan.Common.ImageResource.dll");
                Stream myStream = myAssembly.GetManifestResourceStream("IxleVan.Common.ImageResource.Images." + ImageName);
                imgRet = new Bitmap(myStream);
            }
            return imgRet;
        }


        /// <summary>
        /// 从资源中读取图标
        /// </summary>
        /// <param name="IconName"></param>
        /// <returns></returns>
        public static Icon ICO_From_DLL(string IconName)
        {
            Assembly myAssembly = Assembly.LoadFrom("IxleVan.Common.ImageResource.dll");
            // Icons come from the Icon resource namespace, not Images, even though
            // ICO_From_Location reads them from the Images folder on disk.
            Stream myStream = myAssembly.GetManifestResourceStream("IxleVan.Common.ImageResource.Icon." + IconName);
            return new Icon(myStream);
        }

        /// <summary>
        /// 在目录中读取图标
        /// </summary>
        /// <param name="IconName"></param>
        /// <returns></returns>
        public static Icon ICO_From_Location(string IconName)
        {
            Icon icoRet = null;
            try
            {
                icoRet = new Icon("Images/" + IconName);
            }
            catch
            {
                //如果在目录中找不到则从DLL资源中读取
                Assembly myAssembly = Assembly.LoadFrom("IxleVan.Common.ImageResource.dll");
                Stream myStream = myAssembly.GetManifestResourceStream("IxleVan.Common.ImageResource.Icon." + IconName);
                icoRet = new Icon(myStream);
            }
            return icoRet;
        }
    }
}
