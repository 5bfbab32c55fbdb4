/*
 * Saves one serializable object to a file with BinaryFormatter and reads it back whole; Load
 * returns a plain object that the caller must cast to the saved type.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace privetia
{
    /// <summary>
    /// 存取文件 把可序列化的对象整个写入文件，再整个读出
    /// </summary>
    public static class IFile
    {
        /// <summary>
        /// 读取 path 中保存的对象；文件不存在或读不出时抛出异常
        /// </summary>
        public static object Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// 把对象保存到 path，覆盖原有文件
        /// </summary>
        public static void Save(string path, object obj)
        {
            // File.Create replaces any existing file at path, truncating it before anything is
            // written.
            using (FileStream stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }
    }
}
