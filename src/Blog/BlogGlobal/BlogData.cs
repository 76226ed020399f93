/*
 * Serializable record of one blog post with its counters and a comment list that starts empty, so
 * AddComment can append at once.
 */
using System.Collections.Generic;
[System.Serializable]
public class BlogData
{
    public string num;
    public string title;
    public string imageLoc;
    public string dateCreated;
    public string content;
    public int notifCount;

    public int likeCount;
    public int commCount;

    public List<Comment> comments = new List<Comment>();

    

    public void AddComment(Comment cm)
    {
        comments.Add(cm);
    }
}
