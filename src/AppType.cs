/// <summary>
/// Lists the two app type values, each named after a store and an edition.
/// </summary>
public enum AppType {

GooglePlay_iOsFree,
Amazon_iOsFull,

};
