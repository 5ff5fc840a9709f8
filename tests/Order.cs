using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Order", "Tests")]

// The test classes in one fixed order: the world scene's first, since the role is drawn only in the first world of
// a process (RolePlayer is a singleton), then the others by name.
public class Order : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
	{
		return collections.OrderBy(c => c.DisplayName.EndsWith(".WindowTests") || c.DisplayName.EndsWith(" WindowTests") ? "" : c.DisplayName, StringComparer.Ordinal);
	}
}
