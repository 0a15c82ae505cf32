/*
 * Declares converting an object to string attribute pairs for requested names, and filling it from
 * such pairs with a bool result.
 */
using System.Collections.Generic;

namespace Persistence
{
    public interface IServerAttribute
    {
        Dictionary<string, string> ToAttributes(List<string> attributeNames);
        bool FromAttributes(Dictionary<string, string> userAttributes);
    }
}
