/*
 * Serializes an object graph to a byte array with BinaryFormatter, writing into an in-memory
 * stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Software.Runtime.Serialization
{
    /// <summary>
    /// 二进制序列化
    /// </summary>
    public static class Binary
    {
        /// <summary>
        /// 将对象序列化为字节数组
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            // Sets this process-wide switch on every call so that BinaryFormatter is allowed to
            // run.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                return stream.ToArray();
            }
        }
    }
}
