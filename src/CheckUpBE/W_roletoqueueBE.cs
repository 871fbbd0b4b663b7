/*
 * Pairs a Role_id with a Queue_id, plus its own Auto_id.
 */
using System;

namespace CheckUpBE
{
    public class W_roletoqueueBE
    {
        public int Auto_id { get; set; }
        public int Queue_id { get; set; }
        public int Role_id { get; set; }
    }
}
