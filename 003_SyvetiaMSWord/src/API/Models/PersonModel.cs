/*
 * A person's id and names. FullName joins the first and last name with one space.
 */
namespace Syvetia.MSWord.API.Models
{
	public class PersonModel
	{
		public int Id { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string FullName => FirstName + " " + LastName;
	}
}
