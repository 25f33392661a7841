/// <summary>
/// Menu pages, opened by number; the numbers without a name are pages the scene may add.
/// </summary>
public enum MenuPage {
	start = 0,
	main = 1,
	story = 2,
	training = 4,
	gallery = 5,
	shop = 6,
	profile = 7,
	settings = 8,
	starter = 9,
	intro = 10
}
