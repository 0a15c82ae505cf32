/// <summary>
/// A section's secondary menu: the row of tabs under the common header (Compete's prime,
/// leagues, tournaments ...). ShellManager shows it, named after its section, while the
/// section is open with its secondary menu on.
/// </summary>
public class ShellHeader : ShellMenu
{
}
