/*
 * Contract for tokenizers: settable word and operator character sets, turning text into Tokens,
 * and a clearable list of token combinations.
 */
using System.Collections.Specialized;

namespace DralaLin.Text.Parse
{
	public interface ITokenizer
	{
		StringCollection WordCharacters { get; set; }
		StringCollection OperatorCharacters { get; set; }

		Tokens Tokenize(string text);
		void AddCombination(Tokens combo);
		void ClearCombinations();
	}
}
