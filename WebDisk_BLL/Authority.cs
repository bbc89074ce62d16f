/*
 * Holds fixed permission identifiers as GUID strings, one per guarded action: add, delete or edit
 * for authority sets, users, catalogs, resource files and notices; deleting score and comment
 * records; an entry named ALL for resource files; and a backup entry. Two integer flags at the end
 * name the modes used when matching permission values. Every member is a static readonly field, so
 * callers read it from this type at run time instead of having it copied in at compile time as a
 * const would be.
 */
namespace WebDisk_BLL
{
    public class Authority
    {
        public static readonly string disk_AuthoritySet_Add = "C116592B-7247-47FF-85D1-56B5DA646465";
        public static readonly string disk_AuthoritySet_Delete = "D23D1D6C-475C-446D-8895-0A31A855A2FD";
        public static readonly string disk_AuthoritySet_Edit = "84FF145D-58F7-4080-85DA-B378F2719071";

        public static readonly string disk_User_ADD = "04F3E183-565B-46D2-BBA1-1295E389335B";
        public static readonly string disk_User_Delete = "B06FFA6B-3E63-41DB-83B0-B6789DBAED97";
        public static readonly string disk_User_Edit = "9A39C309-3BEC-4880-9CF5-FF69DF018CA3";

        public static readonly string disk_Catalog_Add = "9C65C7DE-6A52-4873-B5D5-A0EBD54F2B95";
        public static readonly string disk_Catalog_Delete = "A0E1C030-EBB9-4265-AA2A-09902098A145";
        public static readonly string disk_Catalog_Edit = "658BD750-9A4F-42F3-B0E9-CDD79E925AD3";

        public static readonly string disk_ResourceFile_Add = "C42A4052-F355-48E1-A8FB-652FB7C79472";
        public static readonly string disk_ResourceFile_Delete = "AB342703-E71D-47D3-8D05-081F5DFC283A";
        public static readonly string disk_ResourceFile_Edit = "751BBB33-D171-41CA-B978-246633C9C394";
        /// <summary>
        /// A value of its own beside the three per-action resource file entries, not a combination
        /// of them.
        /// </summary>
        public static readonly string disk_ResourceFile_ALL = "D9420EA0-EAF5-4F41-A297-023A263336B4";

        public static readonly string disk_ResourceScore_Delete = "8D8693A7-4E35-4D57-8A3C-8F34DAD6E80D";//删除评分记录
        public static readonly string disk_ResourceComment_Delete = "4A367C1E-293D-472C-B4BB-C5016688877D";//删除评分消息

        public static readonly string disk_Notice_Add = "15FF639D-D596-49FE-9A09-9BA70027A2A9";
        public static readonly string disk_Notice_Edit = "6E95003C-5AA0-4817-96C8-BEFA5FC73FC3";
        public static readonly string disk_Notice_Delete = "B255102E-6F8F-4CF3-A8A7-191DEDAD4C8C";
        public static readonly string disk_BackUp = "6E6539FE-D6A1-414C-93B3-80AD5E5AF000";


        //EXTJS语法 or=“ | ”  and= “ AND 
        public static readonly int Or = 1;//权限值相同表示包含
        public static readonly int AND = 2;//权限值相同表示相等

    }
}
