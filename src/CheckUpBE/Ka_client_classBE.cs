/*
 * Holds nine settable fields; Client_class_type_id shares name and int type with
 * Ka_client_class_typeBE, and Client_class_id does the same with Kh_clientBE.
 */
using System;

namespace CheckUpBE
{
    public class Ka_client_classBE
    {
        public int Can_del { get; set; }
        public string Class_name { get; set; }
        public int Client_class_id { get; set; }
        public int Client_class_type_id { get; set; }
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
