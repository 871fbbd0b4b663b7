/*
 * Pairs a Queue_id with a Body_id, plus its own Auto_id.
 */
using System;

namespace CheckUpBE
{
    public class W_queuetoserver_setBE
    {
        public int Auto_id { get; set; }
        public int Body_id { get; set; }
        public int Queue_id { get; set; }
    }
}
