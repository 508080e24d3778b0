/*
 * Carries a list of Document objects in one settable property.
 */
using System.Collections.Generic;

namespace BrideLor
{
	public class MyDocumentsContext
	{
		public List<Document> MyDocumentsList { get; set; }
	}
}
