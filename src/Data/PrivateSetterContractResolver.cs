using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ObmeRix.Data
{
    /// <summary>
    /// Lets Newtonsoft.Json fill properties whose setter is private, such as
    /// "public int TID { get; private set; }", which the default resolver treats as read-only.
    /// </summary>
    public class PrivateSetterContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            if (!property.Writable)
            {
                PropertyInfo propertyInfo = member as PropertyInfo;
                if (propertyInfo != null)
                {
                    property.Writable = propertyInfo.GetSetMethod(true) != null;
                }
            }

            return property;
        }
    }
}
