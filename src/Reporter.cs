/// <summary>
/// Interface for anything that accepts a single text message through Say.
/// </summary>
public interface Reporter {
	void Say(string what);
}
