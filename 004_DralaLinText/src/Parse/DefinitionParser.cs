/*
 * Declares a Parser field and calls an empty Initialize method on construction.
 */
namespace DralaLin.Text.Parse
{
public class DefinitionParser
{
	Parser p;
	
	public DefinitionParser()
	{
		this.Initialize();
	}
	
	void Initialize()
	{
		
	}
}

}
