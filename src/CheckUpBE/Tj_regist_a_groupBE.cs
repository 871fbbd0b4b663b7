/*
 * Declares a class with no members, so its instances carry no data.
 */
using System;

namespace CheckUpBE
{
    public class Tj_regist_a_groupBE
    {
    }
}
