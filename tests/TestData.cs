using System;

namespace WebDisk.Tests
{
    /// <summary>What db/seed.sql puts in a new database.</summary>
    public static class TestData
    {
        public static readonly Guid Admin = new Guid("FDAC96D3-EF65-4A89-8AC0-73BFDD7D9C95");
        public const string AdminUser = "admin", AdminPassword = "admin888";
    }
}
