create table if not exists chatMsg
(
    msgID int auto_increment primary key,
    msgName varchar(50),
    msgIP varchar(50),
    msgTime datetime,
    msgText varchar(1000)
);
