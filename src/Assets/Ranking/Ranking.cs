/*
 * Data model that the AWS SDK's DynamoDB object persistence layer maps to the "heroordead_ranking"
 * table, with one item per userkey.
 */
using UnityEngine;
using Amazon.DynamoDBv2.DataModel;

/// <summary>
/// ■AWSオブジェクトの定義
/// </summary>
[DynamoDBTable ("heroordead_ranking")]
public class Ranking {

	/// <summary>
	/// userkey is the only key, with no range key, so saving an item with an existing userkey
	/// replaces that row.
	/// </summary>
	[DynamoDBHashKey]   // パーティションキー
	public string userkey { get; set; }

	[DynamoDBProperty]
	public int charaNo {get; set;} 

	[DynamoDBProperty]
	public int round {get; set;} 

	[DynamoDBProperty]
	public int score {get; set;} 

	[DynamoDBProperty]
	public string username {get; set;} 

	[DynamoDBProperty]
	public string rankingType {get; set;} 
}
