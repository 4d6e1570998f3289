/// <summary>
/// A static, writable array of 101 names, so valid indices run from 0 to 100. A change made by any
/// code lasts for the rest of the process, across scenes and tests. The tests require each bot that
/// the colour screen seats in vspc to carry a name from this array.
/// </summary>
public class name_list
{
    // The names that the bots play under.
    public static string[] names =
    {
        "Aarav", "Aditi", "Akash", "Alisha", "Aman", "Amit", "Ananya", "Anil", "Anjali", "Ankit",
        "Arjun", "Asha", "Ayesha", "Bharat", "Chetan", "Deepa", "Deepak", "Dev", "Divya", "Farhan",
        "Gaurav", "Geeta", "Harsh", "Isha", "Ishaan", "Jaya", "Karan", "Kavya", "Kiran", "Komal",
        "Kunal", "Lata", "Manish", "Meera", "Mohan", "Naina", "Neha", "Nikhil", "Nisha", "Omkar",
        "Pooja", "Pranav", "Priya", "Rahul", "Raj", "Rakesh", "Ravi", "Rekha", "Ritu", "Rohan",
        "Sachin", "Sahil", "Sameer", "Sana", "Sanjay", "Sara", "Seema", "Shreya", "Simran", "Sneha",
        "Sonia", "Sunil", "Suresh", "Tanvi", "Tarun", "Uday", "Usha", "Varun", "Vidya", "Vijay",
        "Vikram", "Vinay", "Yash", "Zara", "Abhay", "Alok", "Aruna", "Bhavna", "Chirag", "Daksh",
        "Ekta", "Faisal", "Gita", "Hemant", "Irfan", "Jatin", "Kabir", "Lakshmi", "Madhav", "Nandini",
        "Om", "Parth", "Rani", "Sagar", "Tara", "Uma", "Ved", "Wasim", "Yamini", "Zoya",
        "Reza"
    };
}
