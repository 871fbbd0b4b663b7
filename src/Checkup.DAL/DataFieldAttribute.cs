/*
 * Marks entity properties with print settings; it can be placed only on properties and holds two
 * settable values.
 */
using System;

namespace Checkup.DAL
{
    /// <summary>
    /// 实体属性的说明：Print为真时该属性参与打印，Description为打印时的名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataFieldAttribute : Attribute
    {
        public bool Print { get; set; }
        public string Description { get; set; }
    }
}
