// Stand-ins for the licence clients (regsiter.RegisterClient, regsiter.ClientFunction and
// _25175RegisterClient.RegisterClient), which ask a licence server that can't be reached from
// here. They always refuse: nothing (setting, date, file, key) makes them accept.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace regsiter
{
    public class RegisterClient
    {
        private readonly string product;

        public RegisterClient(string product)
        {
            this.product = product;
        }

        private string Refusal
        {
            get { return string.Format("本软件（产品 {0}）未授权：无法连接授权服务器！", product); }
        }

        /// <summary>
        /// 在线检查授权：总是不通过
        /// </summary>
        public bool CheckKeyOnline(out string message)
        {
            message = Refusal;
            return false;
        }

        /// <summary>
        /// 授权状态：总是 0（未注册）
        /// </summary>
        public int CheckState(out string message)
        {
            message = Refusal;
            return 0;
        }

        /// <summary>
        /// 向授权服务器注册：总是失败
        /// </summary>
        public bool RegisterServer(string mM, string macs, string custName, string unitName, string contact,
            string qq, string tel, string email, out string message)
        {
            message = "注册失败：无法连接授权服务器！";
            return false;
        }
    }

    public class ClientFunction
    {
        /// <summary>
        /// 本机第一块网卡（已连接的优先）的 MAC 与由它算出的机器码，格式 "mac|机器码"；没有网卡时为空串
        /// </summary>
        public string GetMAC()
        {
            PhysicalAddress address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .OrderBy(n => n.OperationalStatus != OperationalStatus.Up)
                .Select(n => n.GetPhysicalAddress())
                .FirstOrDefault(a => a != null && a.GetAddressBytes().Any(b => b != 0));
            if (address == null) return string.Empty;
            string mac = BitConverter.ToString(address.GetAddressBytes());
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(mac + Environment.MachineName));
            return mac + "|" + BitConverter.ToString(hash, 0, 8).Replace("-", "");
        }
    }
}

namespace _25175RegisterClient
{
    public class RegisterClient
    {
        /// <summary>
        /// 在线检查授权：总是 "Err0"（连接服务器异常）
        /// </summary>
        public string CheckKeyOnline(string product, string connectionString)
        {
            return "Err0";
        }
    }
}
