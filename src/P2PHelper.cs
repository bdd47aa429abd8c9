/*
 * Rebuilds an object graph from bytes with BinaryFormatter; callers cast the returned object to
 * the type they expect.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 数据传输辅助类
    /// </summary>
    public static class P2PHelper
    {
        /// <summary>
        /// 将字节数组反序列化为对象
        /// </summary>
        public static object RetrieveObject(byte[] data)
        {
            // This is the same process-wide switch as for serializing, set before every read.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
