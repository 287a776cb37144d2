/// <summary>
/// Contract for tables filled from an asset path and clearable again.
/// </summary>
public interface ConfigDataTable  
{
	void LoadFromAssetPath (string path);

	void Clear ();
}
