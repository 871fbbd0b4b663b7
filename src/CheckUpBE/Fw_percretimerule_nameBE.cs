/*
 * Holds three ints: Cretime_name_id, Percrerule_id and Timerule_nameid.
 */
using System;

namespace CheckUpBE
{
    public class Fw_percretimerule_nameBE
    {
        public int Cretime_name_id { get; set; }
        public int Percrerule_id { get; set; }
        public int Timerule_nameid { get; set; }
    }
}
