using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 账号信息实体
    /// </summary>
    [Serializable]
    public class AccountInfoModel
    {
        /// <summary>
        /// 用户标识
        /// </summary>
        public string UserIdentity { get; set; }
    }
}
