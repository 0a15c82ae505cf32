/*
 * Declares exporter delegates that write an object to a JsonWriter, and importer delegates that
 * turn one input into a value, each in an internal untyped form and a public generic form.
 */
namespace LitJson
{
	internal delegate void ExporterFunc (object obj, JsonWriter writer);

	public delegate void
	ExporterFunc<T> (T obj, JsonWriter writer);

	internal delegate object ImporterFunc (object input);

	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
