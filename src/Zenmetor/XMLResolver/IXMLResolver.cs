/*
 * Turns a dictionary of input values into a result dictionary, as directed by a rules string.
 */
using System.Collections.Generic;

namespace Zenmetor.XMLResolver
{
    public interface IXMLResolver
    {
        IDictionary<string, object> Resolve(IDictionary<string, object> inputValues, string rules);
    }
}
